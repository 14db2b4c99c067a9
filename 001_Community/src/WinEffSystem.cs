/*
 * Chooses a win tier from the win-to-bet ratio and plays it as one coroutine on this object. The
 * counter label counts up from zero, and the tier's animation and sound follow after about two
 * seconds, with mute set from the SFX setting. At the end an AfterWinMoneyEffect result is raised
 * and the object deactivates. The ultimate tier also sets the share toggle from the Facebook
 * publish permission, and Feed can close that tier early, posting only when the toggle and
 * permission allow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinEffSystem : MonoBehaviour 
{
	/// <summary>
	/// Instance is reassigned by each Awake, so it refers to the most recently awakened component.
	/// </summary>
	public static WinEffSystem Instance = null;

	public UILabel CountNum;
	public string  Type;

	public GameObject SuperEffect;
	public GameObject MegaEffect;
	public GameObject UltimateEffect;

	[SerializeField]
	private UIButton btnUltimateWinShare;

	private double WinMoney; 
	private int NothingMoney;
	public bool isShareFB = true;

	public void Awake()
	{
		Instance = this;
	}

	public void WinMoneyResultAniStart(double winMoney, double total)
	{
		double money = winMoney;
		double totalBet = total;
		
		// With a total bet of 100, 6000 or more is ultimate, 2000 up to 6000 is mega, 500 up to
		// 2000 is super, and above 0 below 500 is regular; zero or negative wins show nothing. A
		// total of 0 makes every win, even 0, ultimate.
		if(money >= totalBet * 60)
		{
			UltimateWinStart(money);
		}
		else if(money >= totalBet * 20 && money < totalBet * 60)
		{
			MegaWinStart(money);
		}
		else if(money >= totalBet * 5 && money < totalBet * 20)
		{
			SuperWinStart(money);
		}
		else if(money > 0 && money < totalBet * 5)
		{
			// - Regular Win Effect (Default Condition).
			RegularWinStart(money);
		}
	}

	#region Normal Win Effect(1 ~ 4 line)
	public void RegularWinStart(double nMoney)
	{
		BriredorDebug.Log("43895893-489052-4958295438905 레귤러 입장");
		Type = "RegularWin";
		object[] param = new object[2] { Type, nMoney };
		// The string form of StartCoroutine carries one argument, so the type and the amount
		// travel together as an object array.
		StartCoroutine("CloseWinResult", param);
	}
	#endregion

	#region SuperWinEffect(5 ~ 19)(BaseBet * 5)
	public void SuperWinStart(double nMoney)
	{
		Type = "SuperWin";
		object[] param = new object[2] { Type, nMoney };
		StartCoroutine("CloseWinResult", param);
	}
	#endregion

	#region MegaWinEffect(20 ~ 59)(BaseBet * 20)
	public void MegaWinStart(double nMoney)
	{
		Type = "MegaWin";
		object[] param = new object[2] { Type, nMoney };
		StartCoroutine("CloseWinResult", param);
	}
	#endregion

	#region UltimateWinEffect(Over 60)(Base Bet * 60)
	public void UltimateWinStart(double nMoney)
	{
		Type = "UltimateWin";
		object[] param = new object[2] { Type, nMoney };
		StartCoroutine("CloseWinResult", param);
	}
	#endregion

	IEnumerator CloseWinResult(object[] param)
	{
		// Each tier then sets mute from the SFX setting, overriding this music-based mute.
		if(SoundManager.Instance.mutedMusic)
		{
			this.gameObject.GetComponent<AudioSource>().mute = true;
		}

		WinMoney = 0;
		string WinType = (string)param[0];
		// param[1] must be a boxed double, which every start method supplies.
		WinMoney = (double)param[1];

		Debug.Log("WinEffSys Type : "+WinType+", WinMoney : "+WinMoney);

		switch(WinType)
		{
			case "RegularWin":
				// The regular tier plays only slot_Win, and its counter gets 20 as the third
				// argument, where the other tiers pass 80.
				this.gameObject.GetComponent<Animation>().Play("slot_Win");

				if(SoundManager.Instance.mutedSFX)
				{
					this.gameObject.GetComponent<AudioSource>().mute = true;
				}else
				{
					this.gameObject.GetComponent<AudioSource>().mute = false;
				}
				NumberFlow.RunFromZero( CountNum, WinMoney, 20f );

				// Regular runs 2.4 s in total; super, mega and ultimate each run 2.2 + 2 + 2 + 0.1
				// = 6.3 s.
				yield return new WaitForSeconds(2.3f);

				yield return new WaitForSeconds(0.1f);
				// AfterWinMoneyEffect carries the tier name so listeners can tell which tier
				// ended.
				EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[]{ResultType.AfterWinMoneyEffect, WinType});
				this.gameObject.SetActive(false);

			break;

			case "SuperWin":
				this.gameObject.GetComponent<Animation>().Play("slot_Win");
				if(SoundManager.Instance.mutedSFX)
				{
					this.gameObject.GetComponent<AudioSource>().mute = true;
				}else
				{
					this.gameObject.GetComponent<AudioSource>().mute = false;
				}
				NumberFlow.RunFromZero( CountNum, WinMoney, 80f );

				yield return new WaitForSeconds(2.2f);
				// Playing the tier clip stops slot_Win, since Animation.Play by default stops the
				// other clips on the same layer.
				this.gameObject.GetComponent<Animation>().Play("slot_Win_super");
				if(SoundManager.Instance.mutedSFX)
				{
					SuperEffect.GetComponent<AudioSource>().mute = true;
				}else
				{
					SuperEffect.GetComponent<AudioSource>().mute = false;
				}
				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(0.1f);
				EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[]{ResultType.AfterWinMoneyEffect, WinType});
				this.gameObject.SetActive(false);

			break;

			case "MegaWin":
				this.gameObject.GetComponent<Animation>().Play("slot_Win");
				if(SoundManager.Instance.mutedSFX)
				{
					this.gameObject.GetComponent<AudioSource>().mute = true;
				}else
				{
					this.gameObject.GetComponent<AudioSource>().mute = false;
				}
				NumberFlow.RunFromZero( CountNum, WinMoney, 80f );

				yield return new WaitForSeconds(2.2f);
				this.gameObject.GetComponent<Animation>().Play("slot_Win_mega");
				if(SoundManager.Instance.mutedSFX)
				{
					MegaEffect.GetComponent<AudioSource>().mute = true;
				}else
				{
					MegaEffect.GetComponent<AudioSource>().mute = false;
				}
				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(0.1f);
				EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[]{ResultType.AfterWinMoneyEffect, WinType});
				this.gameObject.SetActive(false);

			break;

			case "UltimateWin":
				this.gameObject.GetComponent<Animation>().Play("slot_Win");
				if(SoundManager.Instance.mutedSFX)
				{
					this.gameObject.GetComponent<AudioSource>().mute = true;
				}else
				{
					this.gameObject.GetComponent<AudioSource>().mute = false;
				}
				NumberFlow.RunFromZero( CountNum, WinMoney, 80f );

				yield return new WaitForSeconds(2.2f);
				this.gameObject.GetComponent<Animation>().Play("slot_Win_ultimate");
				if(SoundManager.Instance.mutedSFX)
				{
					UltimateEffect.GetComponent<AudioSource>().mute = true;
				}else
				{
					UltimateEffect.GetComponent<AudioSource>().mute = false;
				}
				// 로그인 시 FB 권한을 확인해서 권한이 없을 경우 
				// 체크 창을 off 시킨다.
				if(!GlobalVariables.hasPermissionFB_publish_actions)
				{
					UltimateEffect.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = false;
					UltimateEffect.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = false;
				}else
				{
					UltimateEffect.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = true;
					UltimateEffect.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = true;
					// Without permission, isShareFB keeps its old value, but Feed also checks the
					// permission, so no post is made.
					isShareFB = true;
				}
				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(2.0f);

				yield return new WaitForSeconds(0.1f);
				EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[]{ResultType.AfterWinMoneyEffect, WinType});
				this.gameObject.SetActive(false);

			break;
		}	
	}

	/// <summary>
	/// Feed ends the ultimate tier early; deactivating stops the running coroutine, so the
	/// AfterWinMoneyEffect result is raised here instead.
	/// </summary>
	public void Feed()
	{
		// This local shadows the Type field and is UltimateWin whichever tier is showing.
		string Type = "UltimateWin";
		if(isShareFB && GlobalVariables.hasPermissionFB_publish_actions)
		{
			DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>(delegate(SharePostInfoPacket packet)
			{
				FBSharePost.Instance.Feed(FBFeed.slots_ultimatewin, packet.link, packet.url, (result) => onFBUltimateWinShareComplete(result), packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
			}, 5);
		}
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[]{ResultType.AfterWinMoneyEffect, Type});
		this.gameObject.SetActive(false);
	}

	private void onFBUltimateWinShareComplete(string result)
	{
		AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.share_post_total, 
			AppsFlyerEventCode.share_post_ulimatewin);
	}

	public void SharFBToggle()
	{
		// Without publish permission, the toggle cannot change isShareFB.
		if(!GlobalVariables.hasPermissionFB_publish_actions)
		{	
			return;
		}
		isShareFB = !isShareFB;
	}
}
