/*
 * Holds the effect icons for one cell of the reel grid, picks the current one from a card number,
 * and shows or hides it on request. SetCardSetting maps the number to one of the assigned
 * GameObjects and stores it in m_CurrentEffectIcon. RealLineEffect and GetIconEffectActive act
 * only on that stored object. Start also fills a static table of card numbers that have an
 * assigned m_Effect entry, which RoulettePanel reads to pick random starting cards, and then
 * raises the SlotItemEffect event with SetRandomStart.
 */
using UnityEngine;

public class RouletteIconEffect : MonoBehaviour
{
    private bool m_bScatter;
    private bool m_bWild;
    private bool m_bWildx2Use;
    private bool m_bWildx3Use;
    private bool m_bTurnWildUse;

    #region Card
    public GameObject m_scatter;
    public GameObject m_bonus;
    public GameObject m_jackpot;
    public GameObject m_wild;
    public GameObject m_wildx2;
    public GameObject[] m_wildx3;
    public int m_nCardIndex;
    public int m_nCardNum;
    #endregion

    public GameObject m_CurrentEffectIcon;

    public GameObject[] m_Turnwild = new GameObject[4];
    public int m_nTurnWildIndex;

    #region new card
    public GameObject[] m_Effect = new GameObject[11]; 
    #endregion

    public int m_nStartCardIndex = 1;
    public int m_ExtraWildIdx = 0;

    //====================================================================================
    // 베팅머니 변경으로 추가된 변수들
    //====================================================================================
    //RollIndex
    [System.NonSerialized]
    public static int[] m_RollIndex = new int[11];
    /// <summary>
    /// Number of valid entries at the front of m_RollIndex. Both fields are static, so every
    /// instance shares them.
    /// </summary>
    public static int m_RollCntIdx = 0;
    //====================================================================================
    // 변경끝..

    void Start()
    {
        //====================================================================================
        // 베팅머니 변경으로 추가된 코드
        //====================================================================================
        m_RollCntIdx = 0;
        // Each instance's Start resets the count and rewrites the shared table, so the table ends
        // up describing the m_Effect array of whichever instance starts last. Entries store card
        // numbers, not slots: if only m_Effect[0] and m_Effect[2] are assigned, the table begins
        // {1, 3} and the count is 2.
        for (int i = 0; i < m_Effect.Length; i++)
        {
            if (m_Effect[i] != null)
            {
                m_RollIndex[m_RollCntIdx] = i + 1; //Icon Index
                m_RollCntIdx++;
            }
        }

        //랜덤 시작을 위하여 처리
        EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotItemEffect, new object[] { ItemEffectOption.SetRandomStart });
        //====================================================================================
        // 변경끝..

    }


	void RouletteIconEffectInit()
	{
		// Sets the feature flags from the slot ID held by NetWork. An ID outside 1 to 4 leaves
		// every flag at its previous value, which is false on a fresh component.
		if(NetWork.Instance.mSlotID == 1)	//1번
		{
			m_bScatter = false;
			m_bWild = true;
			m_bWildx2Use = true;
			m_bWildx3Use = false;
			m_bTurnWildUse = false;
		}
		else if(NetWork.Instance.mSlotID == 2)    //2번
		{
			m_bScatter = true;
			m_bWild = false;
			m_bWildx2Use = false;
			m_bWildx3Use = true;
			m_bTurnWildUse = false;
		}
		else if(NetWork.Instance.mSlotID == 3)   //3번
		{
			m_bScatter = true;
			m_bWild = false;
			m_bWildx2Use = true;
			m_bWildx3Use = false;
			m_bTurnWildUse = false;
		}
		else if(NetWork.Instance.mSlotID == 4)//4번
		{
			m_bScatter = true;
			m_bWild = true;
			m_bWildx2Use = false;
			m_bWildx3Use = false;
			m_bTurnWildUse = false;
		}

		if(m_bTurnWildUse)
		{			
			for(int i=0; i < m_Turnwild.Length; ++i)
			{
				// Children are looked up only for empty entries, so references assigned in the
				// inspector are kept. The names run from TurnWild01 to TurnWild04.
				if( null == m_Turnwild[i])
				{
					m_Turnwild[i] = transform.FindChild("TurnWild/TurnWild0"+(i+1)).gameObject;
				}
			}
		}
	}
	
    public void SetCardSetting(int nCardNum, int nTurnWild=0)
    {
        m_nCardNum = nCardNum;

        // Card numbers 12 to 16 have dedicated icons, and 11 and below index m_Effect. Because 16
        // is taken earlier, the turn-wild branch is reached only by 17 and above, and only while
        // m_bTurnWildUse is set. Any other number is logged, and m_CurrentEffectIcon keeps its
        // previous value.
        if (m_nCardNum == 13)
        {
            SetScatter();
        }
        else if (m_nCardNum == 14)
        {
            SetBonus();
        }
        else if (m_nCardNum == 15)
        {
            SetWild();
        }
        else if (m_nCardNum == 12)
        {
            SetJackpot();
        }
        else if (m_nCardNum == 16)
        {
            SetWildx2();
        }

        #region limit 11
        else if (m_nCardNum <= 11)
        {
            SetEffect();
        }
        #endregion

        // 움직이는 와일드 체크
        else if( m_bTurnWildUse && m_nCardNum >= 16)
        {
            SetTurnWild(nTurnWild);
        }

        else
        {
            BriredorDebug.Log("Dont Find Card Name " + m_nCardNum);
            return;
        }
    }

    public int GetCardNum()
    {
        return m_nCardNum;
    }

    public void SetCardIndex(int nIndex)
    {
        m_nCardIndex = nIndex;
    }

    public int GetCardIndex()
    {
        return m_nCardIndex;
    }


    // 이펙트 표시 여부 설정
    public void RealLineEffect(bool flag)
    {       
        // Nothing has been set yet, or the matched icon was left unassigned, so there is nothing
        // to toggle.
        if (m_CurrentEffectIcon == null)
        {
            return;
        }
       
        if (flag == true)
        {
            m_CurrentEffectIcon.SetActive(true);            
        }
        else
        {
            m_CurrentEffectIcon.SetActive(false);
        }
        
    }

    public void SetScatter()
    {
        m_CurrentEffectIcon = m_scatter;
    }

    public void SetBonus()
    {
        m_CurrentEffectIcon = m_bonus;
    }

    public void SetJackpot()
    {
        m_CurrentEffectIcon = m_jackpot;
    }

    public void SetWild()
    {
        m_CurrentEffectIcon = m_wild;
    }

    public void SetWildx2()
    {
        m_CurrentEffectIcon = m_wildx2;
    }

    public void SetWildx3(int index)
    {
        m_CurrentEffectIcon = m_wildx3[index];
    }

    public void SetTurnWild(int nTurnWild)
    {
        m_nTurnWildIndex = nTurnWild;

        // Only four turn-wild objects exist. An index outside 0 to 3 is logged, and the previous
        // icon is kept.
        if( m_nTurnWildIndex >= 0 && m_nTurnWildIndex < 4)
        {
            m_CurrentEffectIcon = m_Turnwild[m_nTurnWildIndex];
        }
        else
        {
            BriredorDebug.LogError("SetTurnWild Array index is out of range.");
        }        
    }

    public void SetEffect()
    {
        // Card numbers are 1-based: card 1 uses m_Effect[0] and card 11 uses m_Effect[10]. Card 0
        // or a negative number gives a negative index, which is only logged.
        int num = m_nCardNum - 1;

        if (num >= 0 && num < m_Effect.Length)
        {
            m_CurrentEffectIcon = m_Effect[num];
        }
        else
        {
            BriredorDebug.LogError("SetEffect Index Error! " + m_nCardNum);
        }
    }

	/// <summary>
	/// Reports the current icon's own active flag, so SetCardSetting must have assigned an icon
	/// first.
	/// </summary>
	public bool GetIconEffectActive()
	{
		return m_CurrentEffectIcon.activeSelf;
	}
}
