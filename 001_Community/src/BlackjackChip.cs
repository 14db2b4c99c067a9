using UnityEngine;

/// <summary>
/// A chip of the table's chip menu; a click selects it for the next bets.
/// </summary>
public class BlackjackChip : MonoBehaviour
{
	public double balance;
	public UISprite sprite;
	public GameObject select;

	public void ChangeChip(double balance, string spriteName)
	{
		this.balance = balance;
		sprite.spriteName = spriteName;
	}

	public void SetSelect(bool isSelect)
	{
		select.SetActive(isSelect);
	}

	void OnClick()
	{
		BlackjackUiController.Instance.SelectChip(this);
	}
}
