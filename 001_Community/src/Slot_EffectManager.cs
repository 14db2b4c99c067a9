/*
 * Shows and hides the grand and major jackpot effects and logs a jackpot analytics event on each
 * show. It listens for slot game results from Start until it is destroyed, and only a
 * GrandJackpotEffect result, with its amount as the second parameter, triggers a show. In each
 * effect array, element 0 is the object toggled and element 1 displays the amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slot_EffectManager : MonoBehaviour {
	public static Slot_EffectManager Instance = null;
	public GameObject m_WinEffectBG;
	public GameObject m_WinIconEffect;
	public GameObject[] m_GrandJackpotEffect;
	public GameObject[] m_MajorJackpotEffect;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotGameResult);
	}

	void OnDestroy()
	{
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotGameResult);
	}

	void OnSlotGameResult(EventManager.EVENTTYPE type, params object[] pars)
	{
		// pars[0] must be a ResultType and, for the grand jackpot, pars[1] must be a boxed double;
		// a boxed int or float would throw on unboxing.
		ResultType resultType = (ResultType)pars[0];

		double cash;
		switch (resultType)
		{
			// Win icon results are accepted but do nothing, and other types fall through the
			// switch.
			case ResultType.WinIconEffect:
				break;
			case ResultType.GrandJackpotEffect:
				cash = (double)pars[1];
				ShowGrandJackpotEffect(cash);
				break;
		}
	}

	public void ShowGrandJackpotEffect(double money)
	{
		// FB analytics
		Dictionary<string ,object> dicParam = new Dictionary<string ,object>();
		dicParam.Add(FBAppEventCode.inslot_jackpot_coin, money);
		Facebook.Unity.FB.LogAppEvent(
			FBAppEventCode.inslot_jackpot,
			null,
			dicParam);

		SoundManager.PlayCappedSFX("Slot_Cong_JAckpot_Grand_Sound", "Slot_Cong");
		m_GrandJackpotEffect[0].SetActive(true);
		m_GrandJackpotEffect[1].GetComponent<UILabel>().text = money.ToString("N0");
	}

	public void HideGrandJackpotEffect()
	{
		// Particles are reset before deactivation so the next show starts fresh.
		m_GrandJackpotEffect[0].GetComponent<ParticleController>().ParticleReset();
		m_GrandJackpotEffect[0].SetActive(false);
	}

	public void ShowMajorJackpotEffect(double money)
	{
		// FB analytics
		Dictionary<string ,object> dicParam = new Dictionary<string ,object>();
		dicParam.Add(FBAppEventCode.inslot_jackpot_coin, money);
		Facebook.Unity.FB.LogAppEvent(
			FBAppEventCode.inslot_jackpot,
			null,
			dicParam);
		
		m_MajorJackpotEffect[0].SetActive(true);
		m_MajorJackpotEffect[1].GetComponent<NewDigitalNumber>().InitNumber(money);
	}

	public void HideMajorJackpotEffect()
	{
		m_MajorJackpotEffect[0].GetComponent<ParticleController>().ParticleReset();
		m_MajorJackpotEffect[0].SetActive(false);
	}

	public void TouchEvent_DlgClose()
	{
		SlotGameManager.Instance.CheckDlgClose();
	}
}
