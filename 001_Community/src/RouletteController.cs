using UnityEngine;
using System.Collections;

/// <summary>
/// Starts each reel line in turn and counts the finish reports from them. Once five lines have
/// reported, it tells the slot game manager.
/// </summary>
public class RouletteController : MonoBehaviour 
{
    #region SlotPage
    public GameObject m_objSlotManager;
    #endregion

    public GameObject[] m_objRoulette;
    public int m_nFinishCount;

    // 슬롯 기계를 일정 간격으로 돌리는 데 이에 
    // 사용하는 변수이다.
    public float m_fInterval;

    #region init
    void Awake()
    {        
        #region SlotGameManager
        m_objSlotManager = SlotGameManager.Instance.gameObject;

        if (null == m_objSlotManager)
        {
            BriredorDebug.LogError("RouletteController::Awake() - Do not find SlotGamePage");
        }
        #endregion
    }

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
    #endregion

    #region StartRoulette
    /// <summary>
    /// Coroutine. The count is reset first so that finish reports from an earlier spin are not
    /// counted. Each reel gets StartRoulette by SendMessage, then the loop waits m_fInterval
    /// seconds. With five reels and 0.2 seconds, the last reel starts 0.8 seconds after the first.
    /// </summary>
    public IEnumerator StartRoulette()
    {
        m_nFinishCount = 0;

        // m_fInterval 간격으로 룰렛을 회전 시킨다.
        for( int i = 0 ; i < m_objRoulette.Length ; i ++ ) 
        {
            m_objRoulette[i].SendMessage("StartRoulette");

            yield return new WaitForSeconds( m_fInterval );
        }
    }
    #endregion

    #region FinishRoulette
    /// <summary>
    /// Each RouletteLine calls this once when it stops. The threshold is fixed at five rather than
    /// m_objRoulette.Length. Every call at or past five sends FinishRoulette again.
    /// </summary>
    public void FinishRoulette()
    {
        // 룰렛이 끝나면 카운트를 증가 시킨다.
        m_nFinishCount ++;

        // 만약 카운트가 다섯번이 되면 =>
        // 이는 모든 룰렛이 정지 되었다는 뜻임으로 => 
        if( 5 <= m_nFinishCount )
        {
            // 슬롯 매니져에게 알린다.
            m_objSlotManager.SendMessage("FinishRoulette");
        }
    }
    #endregion
}
