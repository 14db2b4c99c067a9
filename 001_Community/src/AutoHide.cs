/*
 * Starts hidden by deactivating itself in Awake; each later enable schedules Hide, which
 * deactivates the object again HideTime seconds afterward.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    public float HideTime = 1f;

    void Awake()
    {
        gameObject.SetActive(false);

        CancelInvoke("Hide");
    }

    private void OnEnable()
    {
        Invoke("Hide", HideTime);
    }

    private void OnDisable()
    {
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
