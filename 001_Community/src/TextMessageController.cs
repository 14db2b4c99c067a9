using UnityEngine;

/// <summary>
/// Shows a table message to the player.
/// </summary>
public class TextMessageController : MonoBehaviour
{
	public static TextMessageController Instance;

	public UILabel labelMessage;

	void Awake()
	{
		Instance = this;
	}

	public void SetTextMessage(string message)
	{
		gameObject.SetActive(true);
		labelMessage.text = message;
	}
}
