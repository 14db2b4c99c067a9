/*
 * Each call only toggles objects or rewrites labels. The max-betting mark receives the hand for
 * squeeze and win marks, and it is told Payout both when a player leaves and at payout. Money goes
 * through ChipUtils, and levels show as Lv. followed by the number.
 */
using Baccarat;
using UnityEngine;

/// <summary>
/// One seat's name, level, money, squeeze marks and win effect.
/// </summary>
public class UserUIView : MonoBehaviour
{
	public int sitIndex;
	public GameObject userRoot;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel moneyLabel;
	public UITexture profileTexture;
	public MaxBettingUserMark maxBettingUserMark;
	public GameObject pipingMark;
	public GameObject winEffect;
	public UILabel jackpotLabel;

	public void EnterUser(UserData user)
	{
		userRoot.SetActive(true);
		nameLabel.text = user.name;
		SetUserLevel(user.Level);
		SetUserMoney(user.money);
	}

	public void LeaveUser()
	{
		userRoot.SetActive(false);
		maxBettingUserMark.Payout();
	}

	public void SetUserMoney(double money)
	{
		moneyLabel.text = ChipUtils.ChipToString(money);
	}

	public void SetUserLevel(int level)
	{
		levelLabel.text = "Lv." + level;
	}

	public void SetUserProfileImage(Texture texture)
	{
		profileTexture.mainTexture = texture;
	}

	public void SetPipingUser(HandType hand, bool isShow)
	{
		maxBettingUserMark.SetPipingUser(hand, isShow);
	}

	public void Winner(HandType hand)
	{
		maxBettingUserMark.Winner(hand);
		winEffect.SetActive(true);
	}

	public void ClearChip(UserData user)
	{
		// Only the win effect turns off; the seat's labels stay as they are.
		winEffect.SetActive(false);
	}

	public void Payout(UserData user, Betinfo betinfo)
	{
		maxBettingUserMark.Payout();
		// Only user.money is shown; the betinfo argument is not read.
		SetUserMoney(user.money);
	}

	public void PipingStart()
	{
		pipingMark.SetActive(true);
	}

	public void PipingEnd()
	{
		pipingMark.SetActive(false);
	}

	public void ShowSmallJackPotView(JackpotType type, double money)
	{
		// The label is switched on with the amount, and type does not change what is shown.
		jackpotLabel.gameObject.SetActive(true);
		jackpotLabel.text = ChipUtils.ChipToString(money);
	}
}
