/*
 * Steps two arrays of GameObjects through their frames, showing one element of each at a time and
 * advancing every m_AniDuration seconds. Update starts both sequences once, when m_bRun is true,
 * which holds at start and again after each Initionalize. When the second sequence shows its last
 * element, it waits m_AniEndTime, hides m_Root, resets both arrays to their first element
 * (re-arming m_bRun) and stops vibration.
 */
using UnityEngine;
using System.Collections;

public class AnimationRelay : MonoBehaviour
{
    public float m_AniDuration;
    public float m_AniEndTime;

    public GameObject m_Root;
    public GameObject[] m_Animation1;
    public GameObject[] m_Animation2;

    bool m_bRun = true;

    /// <summary>
    /// Both arrays need at least one element, since index 0 is switched on after every element is
    /// switched off.
    /// </summary>
    public void Initionalize()
    {
        m_bRun = true;

        foreach (GameObject animObj in m_Animation1)
        {
            animObj.SetActive(false);
        }
        m_Animation1[0].SetActive(true);

        foreach (GameObject animObj in m_Animation2)
        {
            animObj.SetActive(false);
        }
        m_Animation2[0].SetActive(true);
    }

    void Update()
    {
        if (m_bRun)
        {
            if (m_Animation1 != null)
                StartCoroutine(StartAnimation1());

            if (m_Animation2 != null)
                StartCoroutine(StartAnimation2());

            m_bRun = false;
        }
    }

    IEnumerator StartAnimation1()
    {
        // With n elements there are n-1 steps; e.g. 3 frames: after one m_AniDuration frame 0
        // gives way to 1, after two, 1 gives way to 2.
        for (int i = 0; i < m_Animation1.Length - 1; ++i)
        {
            yield return new WaitForSeconds(m_AniDuration);
            m_Animation1[i].SetActive(false);

            m_Animation1[i + 1].SetActive(true);
        }
    }

    IEnumerator StartAnimation2()
    {
        for (int i = 0; i < m_Animation2.Length-1; ++i)
        {
            yield return new WaitForSeconds(m_AniDuration);
            m_Animation2[i].SetActive(false);
            m_Animation2[i + 1].SetActive(true);

            // 마지막 Base Game 종료. "SET" 이미지 살아 있는 시간
            if (i == m_Animation2.Length - 2)
            {
                // i equal to Length-2 means element Length-1 was just switched on, so this runs
                // after the final step.
                yield return new WaitForSeconds(m_AniEndTime);
                
                m_Root.SetActive(false);

                // 다시 켜질 때 Normal 리엘 크기로 변경하기 위해
                Initionalize();
                EltenexVibrateManager.vibrate_stop();
            }
        }
    }
}
