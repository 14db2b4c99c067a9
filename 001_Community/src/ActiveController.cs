/*
 * While m_Object's active state differs from m_bShow, each frame starts a coroutine that sets it
 * to m_bShow after m_bDuration seconds.
 */
using UnityEngine;
using System.Collections;

public class ActiveController : MonoBehaviour
{
    public GameObject m_Object;
    public float m_bDuration;
    public bool m_bShow;

    void Update()
    {
        if(m_Object.activeSelf != m_bShow)
            StartCoroutine(AutoActive());
    }

    IEnumerator AutoActive()
    {
        yield return new WaitForSeconds(m_bDuration);
        m_Object.SetActive(m_bShow);
    }
}
