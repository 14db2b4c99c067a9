using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stage scene's slot page for the older front end. Its bet, line and spin state is
/// SlotGameController's, so both front ends drive the same spin.
/// </summary>
public class SlotGameManager : MonoBehaviour
{
	private static SlotGameManager instance = null;

	public static SlotGameManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject objSlot = GameObject.FindGameObjectWithTag("SlotGameManager");
				if (objSlot != null)
				{
					instance = objSlot.GetComponent<SlotGameManager>();
				}
			}
			return instance;
		}
	}

	public enum GameState
	{
		ready,
		rolling,
		result,
	}

	[System.NonSerialized]
	public bool m_bDoubleUpGame = false;
	public double mMyCoins;
	public double mMiniGameMoney;
	public int m_DoubleUpCoin;
	public bool mbAutoPause;
	public bool mJackpotEffect;
	public bool mLineClickShow;
	public GameState mGameState = GameState.ready;
	public WinnerLine mWinnerLine;
	public GameObject m_MainFadeInOut;
	public GameObject m_BonusGame;
	public BonusGame1Manager m_BonusGameSelect;
	public RoulettePanel m_RoulettePanel;
	public NewWinEff m_NewWinEff;

	public int mNowStageNum { get { return (int)SlotGameController.currentStageName; } set { SlotGameController.currentStageName = (SlotStageName)value; } }
	public int m_BetIndex { get { return SlotGameController.curBetIndex; } set { SlotGameController.curBetIndex = value; } }
	public int m_MinBetIndex { get { return SlotGameController.minBetIndex; } }
	public int m_MaxBetIndex { get { return SlotGameController.maxBetIndex; } }
	public double[] m_Betting { get { return SlotGameData.bettingMoney; } }
	public double m_BetPoint { get { return SlotGameController.curBetMoney; } set { SlotGameController.curBetMoney = value; } }
	public int m_CurLine { get { return SlotGameController.curLineNum; } set { SlotGameController.curLineNum = value; SetBetPoint(); } }
	public int m_MaxLine { get { return SlotGameData.stageMaxLine; } }
	public bool mbAuto { get { return SlotGameController.autoSpinCheck; } set { SlotGameController.autoSpinCheck = value; } }
	public bool bIsInFreeSpin { get { return SlotGameController.freeSpining; } }

	void Awake()
	{
		instance = this;
		GlobalVariables.gameType = GamePlayType.Slot;
		GlobalVariables.backButtonType = BackButtonType.SlotMainScene;
		SlotGameController.Register();
	}

	void OnDestroy()
	{
		SlotGameController.Unregister();
		if (instance == this)
			instance = null;
	}

	public void SetMiniGameMoney(double money)
	{
		mMiniGameMoney = money;
	}

	/// <summary>
	/// The start reply as the bottom bar shows it: bet, lines, total bet and the grand jackpot.
	/// </summary>
	public void ShowStart(SlotStartPacket packet)
	{
		SetSpinBtn(true);
		if (Slot_UnderUIManager.Instance == null)
			return;
		ShowJackpot(packet.grand_jackpot_amount);
		Slot_UnderUIManager.Instance.SetBetInfo(m_BetPoint);
		Slot_UnderUIManager.Instance.SetLineInfo(m_CurLine);
	}

	public void ShowJackpot(double money)
	{
		if (Slot_UnderUIManager.Instance != null)
			Slot_UnderUIManager.Instance.m_JackpotCoin[0].GetComponent<UILabel>().text = money.ToString("N0");
	}

	public void ShowWin(double money)
	{
		if (Slot_UnderUIManager.Instance != null)
			Slot_UnderUIManager.Instance.m_WinCountNum.GetComponent<UILabel>().text = money.ToString("N0");
	}

	public void ShowFreeSpin(int count, double win, double total)
	{
		if (Slot_UnderUIManager.Instance == null)
			return;
		Slot_UnderUIManager.Instance.m_FreeSpin.SetActive(bIsInFreeSpin);
		Slot_UnderUIManager.Instance.m_FreeSpinNum.text = count.ToString();
		Slot_UnderUIManager.Instance.m_FreeSpinWinNum.text = win.ToString("N0");
		Slot_UnderUIManager.Instance.m_FreeSpinTotalNum.text = total.ToString("N0");
	}

	/// <summary>
	/// The total bet (bet x lines, what a spin's coin check uses) and the max-bet marker, after every
	/// bet or line change.
	/// </summary>
	public void SetBetPoint()
	{
		SlotGameController.curTotalBetMoney = m_BetPoint * m_CurLine;
		if (Slot_UnderUIManager.Instance == null)
			return;
		Slot_UnderUIManager.Instance.m_TotalBet.GetComponent<UILabel>().text = SlotGameController.curTotalBetMoney.ToString("N0");
		Slot_UnderUIManager.Instance.SetMaxBet(m_BetIndex, m_CurLine);
	}

	public void OnClickSpinBtn()
	{
		SlotUIController.ClickEvent_Spin();
	}

	public void OnClickAutoBtn()
	{
		mbAuto = !mbAuto;
	}

	public void SetSpinBtn(bool bEnable)
	{
		if (Slot_UnderUIManager.Instance != null)
			Slot_UnderUIManager.Instance.AllButtonActive(bEnable);
		if (SlotUIController._inst != null)
			SlotUIController.AllButtonActive(bEnable);
	}

	/// <summary>
	/// The spin reply: the reels run on the reply's strip and stop on its symbols.
	/// </summary>
	public void StartReels(SpinPacket packet)
	{
		m_RoulettePanel.StageClear(0, false);
		for (int i = 0; i < 5; i++)
		{
			int[] stop = packet.reel_stops[i];
			m_RoulettePanel.SetRollCardSetting(i, packet.reel_composition[i].Length, packet.reel_composition[i]);
			m_RoulettePanel.SetCurCardNum(i, stop[0], stop[1], stop[2], false, 0);
		}
		m_RoulettePanel.SetCardSetting();
		m_RoulettePanel.RollStart();
		mGameState = GameState.rolling;
	}

	void Update()
	{
		if (mGameState == GameState.rolling && Enumerable.Range(0, 5).All(i => m_RoulettePanel.GetRollState(i) == 5))
			FinishRoulette();
	}

	public void FinishRoulette()
	{
		mGameState = GameState.result;
		mMyCoins = SlotGameController.lastSpin.balance;
		SlotGameController.ShowResult(SlotGameController.lastSpin);
	}

	/// <summary>
	/// The older celebration by the size of the win against the total bet.
	/// </summary>
	public void ShowWinEffect(double money, double totalBet)
	{
		if (money >= totalBet * 60)
			m_NewWinEff.UltimateWinStart(money);
		else if (money >= totalBet * 20)
			m_NewWinEff.MegaWinStart(money);
		else if (money >= totalBet * 5)
			m_NewWinEff.SuperWinStart(money);
		else if (money > 0)
			m_NewWinEff.RegularWinStart(money);
	}

	public void CheckDlgClose()
	{
		mJackpotEffect = false;
		Slot_EffectManager.Instance.HideGrandJackpotEffect();
		Slot_EffectManager.Instance.HideMajorJackpotEffect();
		SetSpinBtn(true);
	}

	/// <summary>
	/// A stage with the select screen opens a new one from m_BonusGameSelect with the server's four values
	/// (bonus_selected, -1 while none), under the name the bonus round's start destroys it by; otherwise the
	/// bonus scene is made anew from m_BonusGame: the round destroys it on the way back. Both are held inactive.
	/// </summary>
	public void ShowBonusGameScene()
	{
		int[] selected = SlotGameController.lastSpin.bonus_match.bonus_selected;
		if (m_BonusGameSelect != null && selected[0] != -1)
		{
			BonusGame1Manager select = Instantiate(m_BonusGameSelect);
			select.name = m_BonusGameSelect.name;
			select.gameObject.SetActive(true);
			select.SetBonusSelectData(new ArrayList(selected));
			select.SetBonusGameSelect();
			return;
		}
		Instantiate(m_BonusGame).SetActive(true);
	}

	/// <summary>
	/// Back from the second screen: the round is committed and its reply ends the bonus game.
	/// </summary>
	void StartMainGame()
	{
		DBManager.Instance.GetBonusGameCommit<MiniGameCommitPacket>(p => EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBonusGame, new object[] { BonusGameState.BonusGameEnd, p.earned_money, p.balance }), BonusGameController.Instance.ibonusGameID, 0);
	}

	void ChangeDoubleUpGame()
	{
		m_bDoubleUpGame = true;
	}

	void AutoSpinChange()
	{
		if (mbAuto && !mbAutoPause)
			OnClickSpinBtn();
	}

	void PlayWinEndSoundAllStop()
	{
		SoundManager.StopSFX();
	}
}
