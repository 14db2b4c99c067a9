/*
 * Controls the bonus icon's two-part animation: a SpriteAni on mBonus and a ColorAlphaChange on
 * mBonusBg. Both components are looked up on every call and skipped when absent. StageClear resets
 * both and hides the background, AniPlay shows the background and starts both, and StopAniPlay
 * stops the sprite and hides the background.
 */
using UnityEngine;

public class IconBonus : MonoBehaviour 
{
	public UISprite mBonus;
	public UISprite mBonusBg;
	
	public void StageClear()
	{
		SpriteAni mIconAni = mBonus.gameObject.GetComponent<SpriteAni>();
		if( mIconAni != null )
			mIconAni.StageClear();
			
		ColorAlphaChange bgChange = mBonusBg.gameObject.GetComponent<ColorAlphaChange>();
		if( bgChange != null )
		{
			bgChange.StageClear();
			bgChange.gameObject.SetActive( false );
		}
    }

    public void AniPlay()
    {
        SpriteAni mIconAni = mBonus.gameObject.GetComponent<SpriteAni>();  
        if (mIconAni != null)
            mIconAni.AniPlay();

        ColorAlphaChange bgChange = mBonusBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        {  
            bgChange.gameObject.SetActive(true);
            bgChange.AniPlay();
        }
    }

    public void StopAniPlay()
    {
        SpriteAni mIconAni = mBonus.gameObject.GetComponent<SpriteAni>();
        if (mIconAni != null)
            mIconAni.StopAniPlay();

        ColorAlphaChange bgChange = mBonusBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        { 
            bgChange.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Only card index 14 keeps this icon visible; any other index hides it.
    /// </summary>
    public void ChangeCardImage( int nIndex )
    {
		if(nIndex == 14)
			transform.gameObject.SetActive(true);
		else
		{
			transform.gameObject.SetActive(false);
			return;
		}
    }
}
