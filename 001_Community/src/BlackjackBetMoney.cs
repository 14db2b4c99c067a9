using UnityEngine;

/// <summary>
/// The amounts shown next to a seat's chips: the main bet, the jackpot bet and the split bet.
/// </summary>
public class BlackjackBetMoney : MonoBehaviour
{
	public BetMoneyData betMoney;
	public BetMoneyData jackpotMoney;
	public BetMoneyData splitMoney;

	public void Init()
	{
		SetBetMoney(0);
		SetBetMoneyForJackpot(0);
		SetBetMoneyForSplit(0);
	}

	public void SetBetMoney(double money)
	{
		Show(betMoney, money);
	}

	public void SetBetMoneyForJackpot(double money)
	{
		Show(jackpotMoney, money);
	}

	public void SetBetMoneyForSplit(double money)
	{
		Show(splitMoney, money);
	}

	public void StartSplitAnim()
	{
		GetComponent<Animation>().Play("ani_betMoney_split00");
	}

	public void ChangeSplitAnim()
	{
		GetComponent<Animation>().Play("ani_betMoney_split01");
	}

	static void Show(BetMoneyData data, double money)
	{
		data.betBg.SetActive(money > 0);
		data.labelBet.text = ChipUtils.ChipToString(money);
	}
}
