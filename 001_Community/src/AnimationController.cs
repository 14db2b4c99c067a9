/*
 * Deactivates this GameObject once the clip named m_AniName passes 0.9 normalized time.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public string m_AniName;

    void Update()
    {
        if (GetComponent<Animation>()[m_AniName].normalizedTime > 0.9f)
            SetHide();
    }

    void SetHide()
    {
        gameObject.SetActive(false);
    }
}
