/*
 * Shows one seat's player panel: name, level, money, profile picture, action badges, turn timer
 * and the royal win combo. Two money values are kept: userMoney is the settled balance and
 * inGameMoney is what the panel shows after a pending bet. SetBetting lowers only the shown
 * amount, ClearBetting restores it, and SetResult or SetMoney settle both. ShowPlayerInfo fills
 * and shows the panel, and HidePlayerInfo resets the timer and profile picture before hiding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SocketIOClient;


/// <summary>
/// 블랙잭 플레이어 정보
/// </summary>
public class BlackjackPlayerInfo : MonoBehaviour
{
	#region private serialize variables

	/// <summary>
	/// 유저 정보
	/// </summary>
	public double userMoney;
	[SerializeField]
	private double inGameMoney;

	[SerializeField]
	private UILabel labelId;

	[SerializeField]
	private UILabel labelMoney;

	[SerializeField]
	private UILabel labelLevel;

	[SerializeField]
	private Animation aniKinkRoyal;

	// 킹로얄 승리 횟수에 따르는 이펙트
	[SerializeField]
	private GameObject kingRoyal5Victory;

	[SerializeField]
	private GameObject kingRoyal10Victory;

	[SerializeField]
	private GameObject kingRoyal15Victory;

	[SerializeField]
	private List<UIToggle> listToggleRoyal = new List<UIToggle>();

	[SerializeField]
	private GameObject timerCard;

	[SerializeField]
	GameObject selectStorke;

	[SerializeField]
	GameObject activeBetting;
	#endregion

	#region private serialize variables

	// 유저 상태
	[SerializeField]
	private GameObject userStateHit;

	[SerializeField]
	private GameObject userStateStand;

	[SerializeField]
	private GameObject userStateSplit;

	[SerializeField]
	private GameObject userStateDouble;

	[SerializeField]
	private GameObject userStateInsurance;

	// 승패에 따른 데이터
	[SerializeField]
	private GameObject increaseGoldObj;

	[SerializeField]
	private UILabel labelIncreaseGold;

	[SerializeField]
	private GameObject deincreaseGoldObj;

	[SerializeField]
	private UILabel labelDeincreaseGold;

	// 프로필 이미지
	[SerializeField]
	private UITexture textureUserProfile;

	[SerializeField]
	private UITexture textureDefaultProfile;

	#endregion

	#region private variables

	/// <summary>
	/// 팀 타이머 애니메이션
	/// </summary>
    private Animation animTimer;
	#endregion

	#region Unity Standard Methods

	// Awake처리
	void Awake ()
	{
        animTimer = timerCard.GetComponent<Animation>();
	}

	#endregion

	#region public variables

	/// <summary>
	/// Money as shown, that is the balance minus any bet placed through SetBetting.
	/// </summary>
	public double CurrentUserMoney {
		get { return inGameMoney; }
	}

	public int RoyalCombo {
		get { return royalCombo;}
	}

	#endregion

	#region private variables
	
	/// <summary>
	/// Starts at -1, so the first SetRoyalCombo call with 0 or any higher value is applied.
	/// </summary>
	private int royalCombo = -1;

	#endregion

	#region public methods

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init ()
	{
		// Hides the timer and every action badge; the gain and loss labels are not reset here.
		timerCard.SetActive (false);
		userStateHit.SetActive(false);
		userStateStand.SetActive(false);
		userStateSplit.SetActive(false);
		userStateDouble.SetActive(false);
		userStateInsurance.SetActive(false);
	}

	/// <summary>
	/// 플레이어 정보 표시
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="money">Money.</param>
	/// <param name="level">Level.</param>
	public void ShowPlayerInfo(string name, double money, int level)
	{
        this.gameObject.SetActive(true);
		userMoney = money;
		SetName(name);
		labelMoney.text = string.Format("{0:N0}", userMoney);
		labelLevel.text = "LV." + level.ToString();
		inGameMoney = userMoney;
	}

	/// <summary>
	/// 플레이어 정보 숨김
	/// </summary>
	public void HidePlayerInfo()
	{
		// 타이머 비활성화
		timerCard.SetActive(false);

		// 프로필 텍스처 비활성화
		textureDefaultProfile.gameObject.SetActive(true);
		// Restores the default picture so the next player shown in this seat does not inherit the
		// previous profile.
		textureUserProfile.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
	}

	/// <summary>
	/// ID 셋팅
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetName(string name)
	{
		// Names over 10 characters keep the first 10 plus two dots, so ABCDEFGHIJKL becomes
		// ABCDEFGHIJ..
		if(name.Length > 10)
		{
			name = name.Substring(0, 10) + "..";
		}

		labelId.text = name;
	}

	/// <summary>
	/// 머니 셋팅
	/// </summary>
	/// <param name="money">Money.</param>
	public void SetMoney(double money)
	{
		labelMoney.text = string.Format("{0:N0}", money);
		userMoney = money;
		// Also drops any pending bet, since the shown amount matches the balance again.
		inGameMoney = userMoney;
	}

	/// <summary>
	/// 레벨업
	/// </summary>
	/// <param name="level">Level.</param>
	public void LevelUp(bool isMine, int level, double reward)
	{
		labelLevel.text = "LV." + level.ToString();

		// Only the local player's panel shows the level-up reward.
		if (isMine) {
			ShowIncreaseGold (reward);
		}
	}

	/// <summary>
	/// 결과
	/// </summary>
	/// <param name="balance">Balance.</param>
	public void SetResult(double balance)
	{
		// Compares with the post-bet amount: a balance of 1000 with a 200 bet shows 800, and a
		// result of 1100 then shows a gain of 300. No loss is shown here.
		if(balance > inGameMoney)
		{
			ShowIncreaseGold(balance - inGameMoney);
		}

		userMoney = balance;

		SetMoney(balance);
	}

	/// <summary>
	/// Shows the increase gold.
	/// </summary>
	/// <param name="gold">Gold.</param>
	public void ShowIncreaseGold(double gold)
	{
		increaseGoldObj.SetActive(true);

		labelIncreaseGold.text = string.Format ("{0:#,##0}", gold);
	}

	/// <summary>
	/// Shows the deincrease gold.
	/// </summary>
	/// <param name="gold">Gold.</param>
	public void ShowDeincreaseGold(double gold)
	{
		deincreaseGoldObj.SetActive(true);

		labelDeincreaseGold.text = gold.ToString();
	}

	/// <summary>
	/// 유저 상태 표시
	/// </summary>
	/// <param name="state">State.</param>
	public void ShowUserStateUI(UserStateUI state)
	{
		// Each badge is turned on 0.3 seconds later by ShowStateUI and stays on until Init.
		switch(state)
		{
		case UserStateUI.Hit:
			StartCoroutine(ShowStateUI(userStateHit));
			break;
		case UserStateUI.Stand:
			StartCoroutine(ShowStateUI(userStateStand));
			break;
		case UserStateUI.Split:
			StartCoroutine(ShowStateUI(userStateSplit));
			break;
		case UserStateUI.Double:
			StartCoroutine(ShowStateUI(userStateDouble));
			break;
		case UserStateUI.Insurance:
			StartCoroutine(ShowStateUI(userStateInsurance));
			break;
		}
	}

	/// <summary>
	/// 타이머 셋팅
	/// </summary>
	public void SetTimer(float flowTime)
	{
        // Jumps the running timer animation to flowTime, so a 10 second clip with flowTime 4
        // resumes at 4 seconds; nothing happens when the card is hidden or flowTime exceeds the
        // clip length.
        if (timerCard.activeSelf && animTimer["ani_playerInfo_timer"].length >= flowTime)
        {
            animTimer["ani_playerInfo_timer"].time = flowTime;
        }
	}

    /// <summary>
    /// 유저 프로필 사진 셋팅
    /// </summary>
    public void ShowUserProfileImage(string url)
    {
        // A null or empty URL leaves the default picture; otherwise the user texture object is
        // shown at once and filled only if the download returns a texture.
        if (url != null && url != string.Empty)
        {
            textureDefaultProfile.gameObject.SetActive(false);
            textureUserProfile.gameObject.SetActive(true);

            FBProfileDownLoader.Instance.GetFBProfile(
                (profileInfo) =>
                {
                    // 프로필 사진 있는지 체크
                    if (profileInfo.FBProfileTexture)
                    {
                        textureUserProfile.mainTexture = profileInfo.FBProfileTexture;
                    }
                }
                , url
            );
        }
    }

	#endregion

	#region private methods

	/// <summary>
	/// 유저 상태 UI 표시
	/// </summary>
	/// <param name="stateObj">State object.</param>
	IEnumerator ShowStateUI(GameObject stateObj)
	{
		yield return new WaitForSeconds(0.3f);
		stateObj.SetActive(true);
	}

	public void SetRoyalCombo(int combo, bool isAnim = true)
	{
		// Repeating the current combo returns at once; only a new value is stored and applied.
		BriredorDebug.Log("SetRoyalCombo :: combo :: " + combo);

		// 기존값 저장
		if( royalCombo == combo )
		{
			return;
		}
		else
		{
			royalCombo = combo;
		}

		// 기본 활성화, 초기화
		if(combo == 0 || combo == 1)
		{
			// Combo 0 or 1 starts a new run: every toggle is shown and cleared, and the 5, 10 and
			// 15 win effects are hidden.
			for (int i = 0; i < listToggleRoyal.Count; i++)
			{
				listToggleRoyal[i].gameObject.SetActive(true);
				listToggleRoyal[i].value = false;
			}

			kingRoyal5Victory.SetActive(false);
			kingRoyal10Victory.SetActive(false);
			kingRoyal15Victory.SetActive(false);
		}

		// Only combos up to 15 change the display; for higher values just the stored combo
		// changes.
		int mod = 0;

		// 콤보에 따른 변경 관련 루틴
		if(combo != 0 && combo <= 15)
		{
			// combo % 5 counts wins in the current block of five: combo 7 gives 2, so the first
			// two toggles are turned on.
			mod = combo % 5;

			if(mod == 0 && combo != 0)
			{
				// With animation, combo 5, 10 or 15 plays its clip and sound; without it, the
				// effect for every reached milestone is set directly. All toggles are then cleared
				// for the next block.
				if(isAnim)
				{
					switch(combo)
					{
					case 5:
						aniKinkRoyal.Play("ani_playerInfo_comboWinX5");
						SoundManager.PlayCappedSFX("winCombo", "Sound_Common");
						break;
					case 10:
						aniKinkRoyal.Play("ani_playerInfo_comboWinX10");
						SoundManager.PlayCappedSFX("winCombo", "Sound_Common");
						break;
					case 15:
						aniKinkRoyal.Play("ani_playerInfo_comboWinX15");
						SoundManager.PlayCappedSFX("winCombo", "Sound_Common");
						break;
					}
				}
				else
				{
					kingRoyal5Victory.SetActive(combo >= 5);
					kingRoyal10Victory.SetActive(combo >= 10);
					kingRoyal15Victory.SetActive(combo >= 15);
				}
				
				// 토글 변경
				for(int i = 0; i < listToggleRoyal.Count; i++)
				{
					listToggleRoyal[i].value = false;
				}


				return;
			}
			else
			{
				for(int i = 0; i < mod; i++)
				{
					listToggleRoyal[i].gameObject.SetActive (true);
					listToggleRoyal[i].value = true;
				}
			}
		}
	}

	//SE : 현재 플레이어의 베팅 칩 만큼 게임 머니 표시
	public void SetReward(double reward)
	{
		// Adds the reward to the balance and drops any pending bet from the shown amount.
		userMoney += reward;
		inGameMoney = userMoney;
		labelMoney.text = string.Format ("{0:N0}", inGameMoney);
	}
	
	public void SetBetting(double betChips)
	{
		BriredorDebug.Log ("## SetBetting :: " + inGameMoney + ", " + betChips);

		// A bet larger than the balance leaves the shown money unchanged; the betting highlight is
		// hidden either way.
		if( userMoney >= betChips )
		{
			inGameMoney = userMoney - betChips;
			labelMoney.text = string.Format ("{0:N0}", inGameMoney);
		}

		ShowActiveBetting (false);
	}

	/// <summary>
	/// 플레이어 보유 머니 초기화
	/// </summary>
	public void ClearBetting()
	{
		inGameMoney = userMoney;
		labelMoney.text = string.Format ("{0:N0}", userMoney);
	}
	
	/// <summary>
	/// 타이머 on/off
	/// </summary>
	/// <param name="isShow">등록된 유저인 경우 타이머 활성화, 미등록유저인 경우 타이머 비활성화</param>
	public void ShowTimer(bool isShow)
	{
        timerCard.SetActive(isShow);
	}

	public void SetActiveSelect(bool isActive)
	{
		selectStorke.SetActive (isActive);
	}

	public void ShowActiveBetting(bool isShow)
	{
		activeBetting.SetActive(isShow);
	}
	#endregion

	// 유저 상태
	public enum UserStateUI
	{
		Hit,
		Stand,
		Split,
		Double,
		Insurance
	}
}
