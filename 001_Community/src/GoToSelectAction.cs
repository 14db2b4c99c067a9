/*
 * Back button whose target depends on the loaded scene's name prefix, after stopping all sound
 * effects. Slot scenes load MainScene, and blackjack and baccarat tables leave through their game
 * controllers. The game select scene returns to LoginScene, and any other scene loads
 * GameSelectScene.
 */
using UnityEngine;

public class GoToSelectAction : ILobbyButtonAction {

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
		SoundManager.StopSFX ();

		if (Application.loadedLevelName.StartsWith ("SlotGame")) {
			Application.LoadLevel ("MainScene");
		} else if (Application.loadedLevelName.StartsWith ("BlackjackTable")) {
			// When CheckGotoLobby returns false, the click does nothing beyond stopping sound
			// effects. The socket is closed only on the path that goes ahead.
			if (GameObjectSingleton<BlackjackGameController>.Instance.CheckGotoLobby ()) {
				SoundManager.PlayCappedSFX ("BlackJack_Table_GotoLobby_Button", "Blackjack_Table",float.MaxValue, float.MaxValue, new Vector3 (0f, 0f, 0f));

				BlackjackSocketManager.Instance.Exit();
				GameObjectSingleton<BlackjackGameController>.Instance.BlackjackGoToLobby();
			}
		} else if( Application.loadedLevelName.StartsWith("Table")) {
			SoundManager.PlayCappedSFX ("Baccarat_Table_GotoLobby_Button", "Baccarat_Table",float.MaxValue, float.MaxValue, new Vector3 (0f, 0f, 0f));
			GameController.Instance.GoToLobby ();
        }
		else if (Application.loadedLevelName.StartsWith ("GameSelectScene")) {
			Application.LoadLevel("LoginScene");
		}
		else
		{
			SoundManager.PlayCappedSFX ("Baccarat_Table_GotoLobby_Button", "Baccarat_Table",float.MaxValue, float.MaxValue, new Vector3 (0f, 0f, 0f));
			Application.LoadLevel("GameSelectScene");
		}
    }
    #endregion
}
