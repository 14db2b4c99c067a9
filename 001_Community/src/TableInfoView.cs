/*
 * Shows the table's card count as a plain number label.
 */
using UnityEngine;

public class TableInfoView : MonoBehaviour
{
	public UILabel cardCountLabel;

	public void SetCardCount(int cards)
	{
		cardCountLabel.text = cards.ToString();
	}
}
