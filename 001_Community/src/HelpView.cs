using UnityEngine;

/// <summary>
/// The lobby's help popup: one page per HelpType, in the enum's order.
/// </summary>
public class HelpView : MonoBehaviour
{
	public enum HelpType
	{
		Rules,
		Drawing,
		PairTie,
		Jackpot,
	}

	public GameObject[] pages;

	public void Show(HelpType type)
	{
		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive(i == (int)type);
	}
}
