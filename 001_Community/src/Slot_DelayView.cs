/*
 * Reveals four objects one after another, each after the set delay, and then enables their
 * SelectBT colliders. Update starts this sequence whenever m_Active is true and clears the flag,
 * so setting m_Active again replays it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auto Spin 버튼 클릭시 연출 처리 클레스.
/// </summary>
public class Slot_DelayView : MonoBehaviour
{
    public float m_DealyTime = 0;
    public GameObject[] m_Object = null;
    [NonSerialized]
    public bool m_Active = true;

    private void Update()
    {
        if (m_Active)
        {
            StartCoroutine("SetView");
            m_Active = false;
        }
    }

    void initionalize()
    {
        for (int i = 0; i < m_Object.Length; i++)
        {
            m_Object[i].SetActive(false);
        }
    }

    /// <summary>
    /// m_Object needs at least four entries. For example, an m_DealyTime of 0.5 shows them at 0.5,
    /// 1, 1.5 and 2 seconds and enables the colliders at 2.5.
    /// </summary>
    IEnumerator SetView()
    {
        int index = 0;        //단위 알림창이 뜨는 순서.     

        initionalize();

        yield return new WaitForSeconds(m_DealyTime);

        m_Object[index].SetActive(true);
        index++;

        yield return new WaitForSeconds(m_DealyTime);

        m_Object[index].SetActive(true);
        index++;

        yield return new WaitForSeconds(m_DealyTime);

        m_Object[index].SetActive(true);
        index++;

        yield return new WaitForSeconds(m_DealyTime);

        m_Object[index].SetActive(true);

        yield return new WaitForSeconds(m_DealyTime);

        for (int i = 0; i <= index; ++i)
        {
            MethodExtension.FindChildGameObject(m_Object[i], "SelectBT").GetComponent<BoxCollider>().enabled = true;
        }
    }
};
