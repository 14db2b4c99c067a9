using UnityEngine;

/// <summary>
/// Switches from the second screen (a bonus round, the double-up) back to the main slot screen
/// once mbTwoToOne is set.
/// </summary>
public class MainFadeInOut : MonoBehaviour
{
	[System.NonSerialized]
	public bool mbTwoToOne;

	void Update()
	{
		if (mbTwoToOne)
		{
			mbTwoToOne = false;
			SlotGameManager.Instance.SendMessage("StartMainGame");
		}
	}
}
