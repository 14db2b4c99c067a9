/*
 * Shows the super, mega and ultimate win popups of the slot scene, plus a short regular-win
 * counter. Each tier start vibrates, logs an analytics event, activates its effect, starts the
 * coin counter and calls SetCollectBtn, which reveals that tier's collect button after a delay.
 * Closing runs through OnClickClose and AudioSpinPlayMegaWinEndSound. SetShow(false) clears
 * particles and messages the slot game page to animate coins, switch auto spin and stop win
 * sounds. Instance points at the most recently awakened component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewWinEff : MonoBehaviour {

	public GameObject	SuperWinEff;
	public GameObject	MegaWinEff;
	public GameObject	UltimateWinEff;
	public GameObject	SuperWinCollect;
	public GameObject	MegaWinCollect;
	public GameObject	UltimateWinCollect;
	public GameObject	WinResult;
	public UILabel 		CountNum;
	public GameObject	CoinResult;

	public GameObject 		SlotGamePage;
	public static NewWinEff Instance = null;

	/// <summary>
	/// m_nWinMoney holds the win until SetShow(false) consumes it, and m_nFeedMoney keeps the same
	/// amount, which this class never clears.
	/// </summary>
	private double			m_nWinMoney = 0;
	public double			m_nFeedMoney = 0;
	public bool				m_bPopupOpen = false;
	public bool				m_bEndSoundPlay = false;
	/// <summary>
	/// False makes the next hide skip the coin animation once, and then the flag restores itself to
	/// true.
	/// </summary>
	public bool				m_bCoinUpdate = true;

	public float			m_AniDuration;
	private bool			m_bCollectBtn = false;

	[SerializeField]
	private UIButton btnUltimateWinShare;

	void Awake()
	{
		Instance = this;
    }

	void Start()
	{
		SlotGamePage = SlotGameManager.Instance.gameObject;
	}

	void OnDisable()
	{
		m_bCollectBtn = false;
	}

	#region Normal Win Effect(1 ~ 4 line)
	public void RegularWinStart(double nMoney)
	{
		// While a jackpot effect runs, every win popup in this class is skipped.
		if(SlotGameManager.Instance.mJackpotEffect)
			return;
		
		WinResult.SetActive(true);
		NumberFlow.Run( CountNum, nMoney, 100f );
		// WinResult hides after 2 seconds whether or not the count has finished.
		StartCoroutine("CloseWinResult", 2);
	}

	IEnumerator CloseWinResult(float delay)
	{
		yield return new WaitForSeconds(delay);
		WinResult.SetActive(false);
	}
	#endregion

	#region SuperWinEffect(5 ~ 19)(BaseBet * 5)
	public void SuperWinStart(double nMoney)
	{
		if(SlotGameManager.Instance.mJackpotEffect)
			return;

		long[] pattern = {0, 200, 350, 200, 400};	
		EltenexVibrateManager.vibrate_start(pattern, 0);

		// FB analytics
		Dictionary<string ,object> dicParam = new Dictionary<string ,object>();
		dicParam.Add(FBAppEventCode.inslot_superwin_coin, nMoney);
		Facebook.Unity.FB.LogAppEvent(
			FBAppEventCode.inslot_superwin,
			null,
			dicParam);

		BriredorDebug.Log("SuperWinStart");
		m_nWinMoney = nMoney;
		m_nFeedMoney = nMoney;
		SuperWinEff.SetActive(true);
		SuperWinEff.GetComponent<AnimationRelay>().Initionalize();
		// Only the super path rescales the shared CountNum label, and the 0.8 scale stays for
		// later wins.
		Vector3 vecScale = CountNum.transform.localScale;
		vecScale.x = 0.8f;
		vecScale.y = 0.8f;
		CountNum.transform.localScale = vecScale;

		// The counter time grows with the tier: 4 seconds here, 8 for mega and 12 for ultimate.
		CoinResult.GetComponent<NewDigitalNumber>().fUpdateTime = 4f;
		CoinResult.GetComponent<NewDigitalNumber>().InitNumber(m_nWinMoney);

		m_bPopupOpen = false;

		SetCollectBtn();
	}
	#endregion
	
	#region MegaWinEffect(20 ~ 59)(BaseBet * 20)
	public void MegaWinStart(double nMoney)
	{
		if(SlotGameManager.Instance.mJackpotEffect)
			return;

		long[] pattern = {0, 200, 350, 200, 400};	
		EltenexVibrateManager.vibrate_start(pattern, 0);

		// FB analytics
		Dictionary<string ,object> dicParam = new Dictionary<string ,object>();
		dicParam.Add(FBAppEventCode.inslot_megawin_coin, nMoney);
		Facebook.Unity.FB.LogAppEvent(
			FBAppEventCode.inslot_megawin,
			null,
			dicParam);
		
		BriredorDebug.Log("MegaWinStart");
		m_nWinMoney = nMoney;
		m_nFeedMoney = nMoney;

		MegaWinEff.SetActive(true);
		MegaWinEff.GetComponent<AnimationRelay>().SendMessage("Initionalize");
		CoinResult.GetComponent<NewDigitalNumber>().fUpdateTime = 8f;
		CoinResult.GetComponent<NewDigitalNumber>().InitNumber(m_nWinMoney);

		// Only the mega path leaves m_bPopupOpen true; SetShow(false) clears it.
		m_bPopupOpen = true;

		SetCollectBtn();
	}
	#endregion

	#region UltimateWinEffect(Over 60)(Base Bet * 60)
	public void UltimateWinStart(double nMoney)
	{
		if(SlotGameManager.Instance.mJackpotEffect)
			return;

		long[] pattern = {0, 350, 0, 350, 150};	
		EltenexVibrateManager.vibrate_start(pattern, 0);

		// FB analytics
		Dictionary<string ,object> dicParam = new Dictionary<string ,object>();
		dicParam.Add(FBAppEventCode.inslot_ultimatewin_coin, nMoney);
		Facebook.Unity.FB.LogAppEvent(
			FBAppEventCode.inslot_ultimatewin,
			null,
			dicParam);

		BriredorDebug.Log("UltimateWinStart");
		m_nWinMoney = nMoney;
		m_nFeedMoney = nMoney;

		UltimateWinEff.SetActive(true);
		UltimateWinEff.GetComponent<AnimationRelay>().SendMessage("Initionalize");
		CoinResult.GetComponent<NewDigitalNumber>().fUpdateTime = 12f;
		CoinResult.GetComponent<NewDigitalNumber>().InitNumber(m_nWinMoney);

		m_bPopupOpen = false;

		SetCollectBtn();
	}
	#endregion

	public void SetWinMoney(double nMoney)
	{}

	public void AudioSpinPlayMegaWinEndSound()
	{
		// This class sets m_bEndSoundPlay but never clears it, so the method acts only once while
		// the flag stays true.
		if(m_bEndSoundPlay)
			return;

		// The chain tests super, then mega, then ultimate, so only the first active effect gets
		// its collect button.
		if(SuperWinEff.activeSelf)
		{
			SuperWinCollect.SetActive(true);
		}else if(MegaWinEff.activeSelf)
		{
			MegaWinCollect.SetActive(true);
		}else if(UltimateWinEff.activeSelf)
		{
			UltimateWinCollect.SetActive(true);
		}
		
		m_bEndSoundPlay = true;

		if(SlotGamePage != null)
		{
			SlotGamePage.SendMessage("AudioSpinPlayMegaWinEndSound");
		}
	}

	public void SetShow(bool bShow)
	{
		gameObject.SetActive(bShow);
		if(bShow == false)
		{
			// - Clear all particle systems.
			ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particle in particles) 
			{
				particle.Clear();
			}

			// Coins animate only for a pending win; a CoinUpdate(false) call suppresses one
			// animation and then re-arms.
			if(m_nWinMoney > 0)
			{
				if(m_bCoinUpdate)
				{
					SlotGamePage.SendMessage("GetCoinAniStart");
				}else
				{
					m_bCoinUpdate = true;
				}
				m_nWinMoney = 0;
			}
			SlotGamePage.SendMessage("AutoSpinChange");

			if(m_bPopupOpen == true)
			{
				m_bPopupOpen = false;
			}

			SlotGamePage.SendMessage("PlayWinEndSoundAllStop");
		}
	}

	public void CoinUpdate(bool bUpdate)
	{
		m_bCoinUpdate = bUpdate;
	}
	public void OnlyClose()
	{
		OnClickClose();
	}

	public void OnClickClose()
	{
		SoundManager.StopSFX();
		// The bottom buttons come back only when auto spin is off.
		if(SlotGameManager.Instance.mbAuto == false)
		{
			Slot_UnderUIManager.Instance.AllButtonActive(true);	
		}
		AudioSpinPlayMegaWinEndSound();
	}

	public void BtnClickShare()
	{
		OnlyClose();
	}

	public void SetCollectBtn()
	{
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// object.
		gameObject.SetActive(true);
		
		// m_bCollectBtn stops a second coroutine from starting while one is waiting; it is cleared
		// when the coroutine finishes or the object is deactivated.
		if(m_bCollectBtn == false)
			StartCoroutine("SetCloseButton");
	}

	IEnumerator SetCloseButton()
	{
		m_bCollectBtn = true;
		yield return new WaitForSeconds(1f);
		// The total wait before the collect button is 1 s for super, 4 s for mega and 7 s for
		// ultimate. With no active effect, only the auto-spin message is sent.
		if(SuperWinEff.activeSelf)
		{
			SuperWinCollect.SetActive(true);
			m_bCollectBtn = false;
		}else if(MegaWinEff.activeSelf)
		{
			yield return new WaitForSeconds(3f);
			MegaWinCollect.SetActive(true);
			m_bCollectBtn = false;
		}else if(UltimateWinEff.activeSelf)
		{
			yield return new WaitForSeconds(6f);
			UltimateWinCollect.SetActive(true);
			m_bCollectBtn = false;
		}

		m_bCollectBtn = false;
		SlotGamePage.SendMessage("AutoSpinChange");
	}

	public void Feed()
	{
		// The share button stays disabled until the post callback re-enables it, so a second tap
		// cannot start another post in the meantime.
		btnUltimateWinShare.isEnabled = false;
		DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>(delegate(SharePostInfoPacket packet)
		{
			FBSharePost.Instance.Feed(FBFeed.slots_ultimatewin, packet.link, packet.url, (result) => onFBUltimateWinShareComplete(result), packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
		}, 5);
	}
	private void onFBUltimateWinShareComplete(string result)
	{
		btnUltimateWinShare.isEnabled = true;
	}
}
