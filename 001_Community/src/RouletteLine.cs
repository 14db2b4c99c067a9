/*
 * Animates one vertical strip of four slot objects through a timed state machine stepped from
 * FixedUpdate. StartRoulette switches the strip to Up, and it rises for m_fUpTime. It then scrolls
 * downward in a loop for m_fWheelTime. Stop sends FinishRoulette to the controller object and
 * returns to Idle. If no controller is assigned, the parent object is used. During the scroll,
 * m_nHeadSlot tracks the lowest of the four slots, and the other slots are stacked above it at
 * m_fGap spacing.
 */
using UnityEngine;

//=======================================
//
// RouletteLine.cs
// 
// 룰렛 줄에 대한 정보를 담고 있다.
//
//=======================================
public class RouletteLine : MonoBehaviour
{
    #region RouletteLineState
    public enum RouletteLineState
    {
        Idle = 0,
        Up = 1,
        Wheel = 2,
        Stop = 3,
    }
    #endregion

    #region Variable
    public GameObject[] m_objRouletteSlot;
    public Transform[] m_trsRouletteSlot;
    public GameObject m_objRouletteController;

    // 현재 상태
    public RouletteLineState m_state;

    // 룰렛 ID
    public int[] m_nRouletteId;

    // 하나의 아이템이 차지하는 크기.
    // 단위 : unit.
    public float m_fCheckPos;
    public float m_fRestartPos;
    public float m_fGap;

    // Wheel 단계에서 참조하기 위한 변수
    public int m_nHeadSlot;

    // 연출시간
    public float m_fTotalTime;
    public float m_fUpTime;
    public float m_fUpSpeed;
    public float m_fWheelTime;
    public float m_fWheelSpeed;
    public float m_fStopTime;

    // 현재 시간.
    public float m_fNowTime;
    #endregion




    #region init
    void Awake()
    {
        #region CheckRouletteSlot
        // The movement code always addresses exactly four slots, so fewer than four are reported
        // here.
        if (m_objRouletteSlot == null || 4 > m_objRouletteSlot.Length)
        {
            BriredorDebug.LogError("RouletteLine::Awake() - m_objRouletteSlot is null or less.");
        }
        #endregion

        #region Transform Setting
        // Fixed at four entries to match the loops in the update methods.
        m_trsRouletteSlot = new Transform[4];

        for (int i = 0; i < m_objRouletteSlot.Length; i++)
        {
            m_trsRouletteSlot[i] = m_objRouletteSlot[i].transform;
        }
        #endregion

        #region GameObject Setting
        if (null == m_objRouletteController)
        {
            m_objRouletteController = transform.parent.gameObject;

            if (null == m_objRouletteController)
            {
                BriredorDebug.LogError("RouletteLine::Awake() - RouletteController is null.");
            }
        }

        m_nHeadSlot = 0;
        #endregion
    }

    public void StartRoulette()
    {
        // Resetting the timer lets a strip be restarted from any state.
        m_state = RouletteLineState.Up;

        m_fNowTime = 0.0f;
    }
    #endregion
    #region Update
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    void FixedUpdate()
    {
        switch (m_state)
        {
            case RouletteLineState.Idle:
                FixedUpdateIdle();
                break;

            case RouletteLineState.Up:
                FixedUpdateUp();
                break;

            case RouletteLineState.Wheel:
                FixedUpdateWheel();                
                break;

            case RouletteLineState.Stop:
                FixedUpdateStop();         
                break;
        }
    }

    // RouletteLineState.Idle
    void FixedUpdateIdle()
    {
    }

    // RouletteLineState.Up
    void FixedUpdateUp()
    {
        // All four slots rise together at m_fUpSpeed units per second. Inside FixedUpdate,
        // Time.deltaTime returns the fixed step.
        for (int i = 0; i < 4; i++)
        {
            #region Y 좌표 옮기기

            float nY = m_trsRouletteSlot[i].GetLocalPositionY();
            nY += Time.deltaTime * m_fUpSpeed;

            m_trsRouletteSlot[i].SetLocalPositionY(nY);
            #endregion
        }

        #region 시간 체크

        // 첫번째 연출에 소요된 시간 체크
        m_fNowTime += Time.deltaTime;

        if (m_fNowTime >= m_fUpTime)
        {
            m_state = RouletteLineState.Wheel;
            m_fNowTime = 0.0f;
        }
        #endregion
    }

    // RouletteLineState.Wheel
    void FixedUpdateWheel()
    {
        #region 룰렛 움직이기
        
        #region 숫자
        // Only the head slot moves by speed. The others are placed again from its position on
        // every step, so their spacing never drifts.
        float nY = m_trsRouletteSlot[m_nHeadSlot].GetLocalPositionY();
        nY -= Time.deltaTime * m_fWheelSpeed;
        m_trsRouletteSlot[m_nHeadSlot].SetLocalPositionY(nY);

        // 이후에 움직일 아이템
        int nItemIndex = m_nHeadSlot + 1;

        // Visits the other three slots in circular order after the head. With head 2 they are 3, 0
        // and 1, placed at head + gap, head + 2 gaps and head + 3 gaps.
        for (int i = 1; i < 4; i++, nItemIndex++)
        {
            if (nItemIndex >= 4)
            {
                nItemIndex = 0;
            }

            nY += m_fGap;

            m_trsRouletteSlot[nItemIndex].SetLocalPositionY(nY);
        }

        #endregion

        #region Restart

        // 맨 위에 있는 아이템이 가운데를 지나가면 =>
        float nHeadY = m_trsRouletteSlot[m_nHeadSlot].GetLocalPositionY();
        // Once the head reaches or falls below m_fCheckPos, it jumps to m_fRestartPos and the next
        // slot becomes the head, wrapping from 3 to 0. On the following step the jumped slot is
        // last in circular order, so it is placed three gaps above the new head.
        if (m_fCheckPos >= nHeadY)
        {
            // Restart
            m_trsRouletteSlot[m_nHeadSlot].SetLocalPositionY(m_fRestartPos);

            // m_nHeadSlot 도 변경
            m_nHeadSlot++;

            if (m_nHeadSlot >= 4)
            {
                m_nHeadSlot = 0;
            }
        }
        #endregion

        #endregion

        #region 시간 체크

        // 시간 체크
        m_fNowTime += Time.deltaTime;

        // 정지 단계로 넘어갑니다.
        if (m_fNowTime >= m_fWheelTime)
        {
            m_state = RouletteLineState.Stop;
            m_fNowTime = 0.0f;
        }
        #endregion
    }

    /// <summary>
    /// Runs for a single physics step. Returning to Idle first means FinishRoulette is sent once
    /// per spin.
    /// </summary>
    void FixedUpdateStop()
    {
        // RouletteLineState -> Idle Changed.
        m_state = RouletteLineState.Idle;

        // finish

        m_objRouletteController.SendMessage("FinishRoulette");
    }
    #endregion
}
