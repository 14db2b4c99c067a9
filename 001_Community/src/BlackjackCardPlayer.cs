using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A seat's cards on the table: Card01, Card02 ... under "normal", "split/split_front" and
/// "split/split_back" (the dealer's directly under this object), each a UISprite named by its card;
/// a place cleared for a new round gets back the sprite and the place the scene gave it, and its slide stops.
/// </summary>
public class BlackjackCardPlayer : MonoBehaviour
{
	public List<GameObject> player_card_stack = new List<GameObject>();

	Dictionary<GameObject, string> backs = new Dictionary<GameObject, string>();
	Dictionary<GameObject, Vector3> places = new Dictionary<GameObject, Vector3>();

	public void Init()
	{
		foreach (GameObject card in player_card_stack)
		{
			card.SetActive(false);
			card.GetComponent<UISprite>().spriteName = backs[card];
			card.transform.localPosition = places[card];
			iTween.Stop(card);
		}
		player_card_stack.Clear();
	}

	/// <summary>
	/// Puts the card on the next place of the hand.
	/// </summary>
	public void change_card(Socket_Card card, bool isDealer, BlackjackUser.GameMode gameMode, BlackjackUser.SplitMode splitMode)
	{
		Transform hand = Hand(isDealer, gameMode, splitMode);
		int count = player_card_stack.FindAll(c => c.transform.parent == hand).Count;
		GameObject obj = hand.gameObject.FindChildGameObject("Card0" + (count + 1));
		Put(obj, "Card_" + card.card.cardType + "_" + card.card.cardNum);
	}

	/// <summary>
	/// Moves the normal hand's two cards to the first places of the split hands; the normal hand hides.
	/// </summary>
	public void Split()
	{
		Transform normal = transform.Find("normal");
		for (int i = 0; i < 2; i++)
		{
			GameObject from = normal.gameObject.FindChildGameObject("Card0" + (i + 1));
			player_card_stack.Remove(from);
			from.SetActive(false);
			Put(Hand(false, BlackjackUser.GameMode.split, (BlackjackUser.SplitMode)i).gameObject.FindChildGameObject("Card01"), from.GetComponent<UISprite>().spriteName);
			receive_card_ani(false, BlackjackUser.GameMode.split, (BlackjackUser.SplitMode)i);
		}
	}

	void Put(GameObject obj, string spriteName)
	{
		UISprite sprite = obj.GetComponent<UISprite>();
		if (!backs.ContainsKey(obj))
		{
			backs[obj] = sprite.spriteName;
			places[obj] = obj.transform.localPosition;
		}
		sprite.spriteName = spriteName;
		player_card_stack.Add(obj);
	}

	/// <summary>
	/// Shows the card last put on the hand.
	/// </summary>
	public void receive_card_ani(bool isDealer, BlackjackUser.GameMode gameMode, BlackjackUser.SplitMode splitMode)
	{
		player_card_stack[player_card_stack.Count - 1].SetActive(true);
	}

	Transform Hand(bool isDealer, BlackjackUser.GameMode gameMode, BlackjackUser.SplitMode splitMode)
	{
		if (isDealer)
			return transform;
		if (gameMode == BlackjackUser.GameMode.normal)
			return transform.Find("normal");
		return transform.Find(splitMode == BlackjackUser.SplitMode.front ? "split/split_front" : "split/split_back");
	}
}
