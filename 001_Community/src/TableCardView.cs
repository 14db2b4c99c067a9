using Baccarat;
using UnityEngine;

/// <summary>
/// A dealt card on the table: its place in the deal, its hand, and whether its face shows.
/// </summary>
public class TableCardView : MonoBehaviour
{
	public CardOrder cardOrder;
	public HandType handType;
	public bool IsOpen;
	public int cardNumber;
	public Texture cardTexture;

	public void SetTexture()
	{
		Renderer renderer = gameObject.FindChildGameObject("Card").GetComponent<Renderer>();
		renderer.material.SetTextureOffset("_MainTex", CardUtils.GetUVOffset(cardNumber));
		renderer.material.SetTexture("_MainTex", cardTexture);
	}
}
