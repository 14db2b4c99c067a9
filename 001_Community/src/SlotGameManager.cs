using UnityEngine;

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

	[System.NonSerialized]
	public bool m_bDoubleUpGame = false;
	public double mMyCoins;
	public double mMiniGameMoney;

	public void SetMiniGameMoney(double money)
	{
		mMiniGameMoney = money;
	}

	// Members the bonus rounds and the double-up read (issue 9); issue 8 fills the slot's side.
	public GameObject m_MainFadeInOut;
	[System.NonSerialized]
	public int m_DoubleUpCoin;
	[System.NonSerialized]
	public int mNowStageNum;
	[System.NonSerialized]
	public double m_BetPoint;

	public void SetSpinBtn(bool enable)
	{
	}

	public void ShowBonusGameScene()
	{
	}
}
