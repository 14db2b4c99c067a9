/*
 * A scene-wide handle, set in Awake, for the level-up popup, which it opens with the new level,
 * and the join view.
 */
using UnityEngine;

public class TablePopupUIController : MonoBehaviour
{
	public static TablePopupUIController Instance;

	public GameObject levelUpPopup;
	public UILabel levelUpLabel;
	public GameObject joinView;

	void Awake()
	{
		Instance = this;
	}

	public void ShowLevelUp(int level)
	{
		levelUpPopup.SetActive(true);
		levelUpLabel.text = level.ToString();
	}

	public void JoinView(bool isShow)
	{
		joinView.SetActive(isShow);
	}
}
