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
}
