/*
 * View for one bet group button: its group, labels and sprite.
 */
using UnityEngine;
using Baccarat;

public class LobbyBetGroupButtonView : MonoBehaviour
{
	public BetGroup betGroupType;
	public UILabel betGroupLabel;
	public UISprite betGroupSprite;
	public UILabel betRangeLabel;
}
