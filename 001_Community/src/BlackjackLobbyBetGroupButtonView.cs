/*
 * Button for one blackjack bet group: Awake builds the click action for its group and highlights
 * the button when it matches the current global bet group.
 */
using UnityEngine;
using Baccarat;

public class BlackjackLobbyBetGroupButtonView : MonoBehaviour
{
	public BlackjackBetGroup betGroupType;

	public UILabel betGroupLabel;
	
	protected ILobbyButtonAction iButtonAction;

	private void Awake ()
	{
		iButtonAction = new BlackjackBattingSelectAction(betGroupType);

		if(GlobalVariables.curBlackJackBetGroup == betGroupType)
		{
			UIToggle toggle = GetComponent<UIToggle>();
			toggle.startsActive = true;
			betGroupLabel.color = Color.white;
		}
		else
		{
			betGroupLabel.color = Color.gray;
		}
	}

	/// <summary>
	/// Does nothing until Awake has built the action.
	/// </summary>
	public void ClickAction()
	{
		if(iButtonAction != null)
		{
			iButtonAction.ClickAction();
		}
	}
}
