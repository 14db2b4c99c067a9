/*
 * One reel symbol. ChangeImage records the symbol index and shows the sprite named after it, and
 * GetItemIndex returns that index, which is -1 until it is first set.
 */
using UnityEngine;

public class ReelItem : MonoBehaviour
{
	public int reelIndex = -1;
	public int itemEffectIndex;
	public UISprite itemSprite;
	public GameObject lineEffect;
	int itemIndex = -1;

	public void ChangeImage(int index)
	{
		itemIndex = index;
		// For example, index 4 shows the sprite Icon_4.
		itemSprite.spriteName = "Icon_" + index;
	}

	public void SetReelIndex(int index)
	{
		reelIndex = index;
	}

	public int GetItemIndex()
	{
		return itemIndex;
	}

	public void RealLineEffect(bool onoff)
	{
		lineEffect.SetActive(onoff);
	}

	public void ItemSetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
