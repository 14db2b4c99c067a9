/*
 * Represents one visible cell of a reel. It changes the normal sprite to match a card number. When
 * asked to highlight, it hides that sprite and turns on the matching cell in the effect manager's
 * 15-cell grid instead. Awake derives the reel's first grid cell from m_nRealIndex and checks that
 * the sprite and manager are assigned. The row within the reel comes from m_nCardIndex, so both
 * values must be set before RealLineEffect is used. The scatter, bonus, jackpot and wild setters
 * only record a GameObject in m_CurrentEffectIcon.
 */
using UnityEngine;

public class RouletteSlot : MonoBehaviour
{
    #region UnityGameObject
    public GameObject m_normal;	//기본 주화면 슬롯 아이콘 이미지 				 
    public GameObject m_jackpot;	//잭팟 아이콘 				 
    public GameObject m_scatter;	//스케터 아이콘
    public GameObject m_bonus;	//보너스 아이콘
    public GameObject m_wild;	//와일드 아이콘
    public GameObject m_wildx2;	//와일드 2배 아이콘
    public GameObject[] m_wildx3 = new GameObject[3];	//와일드x3아이콘
    public GameObject[] m_Effect = new GameObject[11];	//스페셜 이펙트 아이콘, 11개 슬롯 이미지 정보.

    public GameObject m_EffectIconManager;   //이펙트 처리를 하는 매니저
    [System.NonSerialized]
    public GameObject m_CurrentEffectIcon;      //현재 이펙트 아이콘
    #endregion

    public bool m_bTurnWildUse;
    public int m_nRealIndex;
    public int m_nCurrentEffectIndex;
    public int m_nCardIndex;
    public int m_nCardNum;


    #region Init

    #region Awake
    // Awake
    void Awake()
    {
        RoulettSlotInit();

        #region Normal CheckNull
        if (null == m_normal)
        {
            BriredorDebug.LogError("RouletteSlot::Awake() - Icon is null." + transform.parent.gameObject.name);
        }
        #endregion

        #region CheckController
        if (null == m_EffectIconManager)
        {
            BriredorDebug.LogError("RouletteSlot::Awake() - IconManager is null." + transform.parent.gameObject.name);
        }
        #endregion
    }
    #endregion

    void RoulettSlotInit()
    {
        // Three cells per reel, so reel 3 starts at cell 9. This is computed once in Awake, so
        // changing m_nRealIndex later does not move the effect.
        m_nCurrentEffectIndex = ( m_nRealIndex * 3 ); 
    }

    #region Start
    // Use this for initialization
    void Start()
    {

    }
    #endregion

    #endregion
    // Update is called once per frame
    void Update()
    {
    }

    // Function :: Setter :: 수정함수

    #region SetCardSetting
    // 아이콘의 값을 넘겨주었을 때 그 아이콘의 이름을 설정해주는 함수입니다.
    public void SetCardSetting(int nCardNum) //각 슬롯별 설정... nCardNum : 아이콘 넘버예요
    {
        // Stored before any check, so an unrecognised number is still remembered while the sprite
        // keeps its old image.
        m_nCardNum = nCardNum;

        string strCardName = string.Empty;

        //이미지 교체
        if (m_nCardNum == 12)
        {
            // Numbers 12 to 16 each set the matching Icon_ sprite name. Every matched case then
            // makes the normal sprite visible.
            strCardName = "Icon_12";

            if (strCardName == string.Empty)
            {
                BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
                return;
            }

            // 이미지를 변경해준다.
            UISprite sprite = m_normal.GetComponent<UISprite>();
            // A missing UISprite skips the rename, but SetNormal still runs.
            if (null != sprite)
            {
                sprite.spriteName = strCardName;
            }

            SetNormal(true);
        }
        else if (m_nCardNum == 13)
        {
            strCardName = "Icon_13";

            if (strCardName == string.Empty)
            {
                BriredorDebug.Log("SetCardSetting Name is Null " + m_nCardNum);
                return;
            }

            // 이미지를 변경해준다.
            UISprite sprite = m_normal.GetComponent<UISprite>();
            if (null != sprite)
            {
                sprite.spriteName = strCardName;
            }

            SetNormal(true);
        }
        else if (m_nCardNum == 14)
        {
            strCardName = "Icon_14";

            if (strCardName == string.Empty)
            {
                BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
                return;
            }

            // 이미지를 변경해준다.
            UISprite sprite = m_normal.GetComponent<UISprite>();
            if (null != sprite)
            {
                sprite.spriteName = strCardName;
            }

            SetNormal(true);
        }
        else if (m_nCardNum == 15)
        {
            strCardName = "Icon_15";

            if (strCardName == string.Empty)
            {
                BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
                return;
            }

            // 이미지를 변경해준다.
            UISprite sprite = m_normal.GetComponent<UISprite>();
            if (null != sprite)
            {
                sprite.spriteName = strCardName;
            }

            SetNormal(true);
        }
        else if (m_nCardNum == 16)
        {
            strCardName = "Icon_16";

            if (strCardName == string.Empty)
            {
                BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
                return;
            }

            // 이미지를 변경해준다.
            UISprite sprite = m_normal.GetComponent<UISprite>();
            if (null != sprite)
            {
                sprite.spriteName = strCardName;
            }

            SetNormal(true);
        }
        else if (m_nCardNum <= 11)
        {
            // Card 0 and negative numbers also land here and produce names such as Icon_0.
            strCardName = "Icon_" + m_nCardNum;

			if (strCardName == string.Empty)
			{
				BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
				return;
			}

			// 이미지를 변경해준다.
			UISprite sprite = m_normal.GetComponent<UISprite>();
			if (null != sprite)
			{
				sprite.spriteName = strCardName;
			}

			SetNormal(true);
        }

        else if (m_bTurnWildUse && m_nCardNum >= 17)
        {
            // Reached only by 17 and above, and only while m_bTurnWildUse is set, because 16 is
            // handled earlier.
            strCardName = "Icon_" + m_nCardNum;

			if (strCardName == string.Empty)
			{
				BriredorDebug.LogError("SetCardSetting Name is Null " + m_nCardNum);
				return;
			}

			// 이미지를 변경해준다.
			UISprite sprite = m_normal.GetComponent<UISprite>();
			if (null != sprite)
			{
				sprite.spriteName = strCardName;
			}

			SetNormal(true);
        }
        else
        {
            // The sprite and its visibility are left as they were.
            BriredorDebug.LogError("Dont Find Card Name " + m_nCardNum);
            return;
        }
    }

	public int GetCardNum()
	{
		return m_nCardNum;
	}
    #endregion
    #region n_CardIndex
    public void SetCardIndex(int nIndex)
    {
        m_nCardIndex = nIndex;
    }

    public int GetCardIndex()
    {
        return m_nCardIndex;
    }
    #endregion


    // 새로 교체된 RealLineEffect함수
    #region RealLineEffect    
    public void RealLineEffect(bool flag)
    {
        // The effect and the normal sprite are kept mutually exclusive: true shows the effect and
        // then hides the sprite, false does the reverse. The grid cell is reel start + row, so
        // m_nRealIndex 3 with m_nCardIndex 1 gives cell 10.
        if (flag == true)
        {
            m_EffectIconManager.GetComponent<RouletteIconEffectManager>().SetEffectShow(m_nCardIndex + m_nCurrentEffectIndex, true);
            SetNormal(false);
        }
        else
        {
            SetNormal(true);
            m_EffectIconManager.GetComponent<RouletteIconEffectManager>().SetEffectShow(m_nCardIndex + m_nCurrentEffectIndex, false);
        }
    }
    #endregion

	/// <summary>
	/// Changes only the normal sprite's alpha, so m_normal must carry a UISprite.
	/// </summary>
	public void ChangeColor(float Alpha)
	{
		// 이미지 체인지한다.
		m_normal.GetComponent<UISprite>().alpha = Alpha;
	}

	public void SetNormal(bool flag)
	{
		// Toggles the whole normal object. RealLineEffect relies on this to swap between the
		// sprite and the effect.
		m_normal.SetActive(flag);
	}

	
	//
	// 아이템 체인지
	//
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
	/// <summary>
	/// Subtracting 3 maps card 3 to m_Effect[0] and card 10 to m_Effect[7]. Other numbers are only
	/// logged. RouletteIconEffect subtracts 1 instead, so the two classes index their effect arrays
	/// differently.
	/// </summary>
	public void SetEffect()
	{
		// 해당 이펙트
		int num = m_nCardNum - 3;

		if (num >= 0 && num < 8)
		{
			m_CurrentEffectIcon = m_Effect[num];
		}
		else
		{
			BriredorDebug.LogError("SetEffect Index Error! " + m_nCardNum);
		}
	}
}
