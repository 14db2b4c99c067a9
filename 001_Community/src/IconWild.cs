/*
 * Controls the wild icon's two-part animation: a SpriteAni on mWild and a ColorAlphaChange on
 * mWildBg, each looked up per call and skipped when absent. StageClear resets both and hides the
 * background, and AniPlay shows the background and starts both.
 */
using UnityEngine;

public class IconWild : MonoBehaviour 
{
	public UISprite mWild;
	public UISprite mWildBg;
	
	public void StageClear()
	{
		SpriteAni mIconAni = mWild.gameObject.GetComponent<SpriteAni>();
		if( mIconAni != null )
			mIconAni.StageClear();
			
		ColorAlphaChange bgChange = mWildBg.gameObject.GetComponent<ColorAlphaChange>();
		if( bgChange != null )
		{
			bgChange.StageClear();
			bgChange.gameObject.SetActive( false );
		}
    }

    public void AniPlay()
    {
        SpriteAni mIconAni = mWild.gameObject.GetComponent<SpriteAni>();
        if (mIconAni != null)
            mIconAni.AniPlay();

        ColorAlphaChange bgChange = mWildBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        {
            bgChange.gameObject.SetActive(true);
            bgChange.AniPlay();
        }
    }

    /// <summary>
    /// Stopping hides the background and calls AniStartPos so the next AniPlay begins from its
    /// starting position.
    /// </summary>
    public void StopAniPlay()
    {
        SpriteAni mIconAni = mWild.gameObject.GetComponent<SpriteAni>();   
        if (mIconAni != null)
            mIconAni.StopAniPlay();     

        ColorAlphaChange bgChange = mWildBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        {
            bgChange.gameObject.SetActive(false);
            bgChange.AniStartPos();
        }
    }
    
    /// <summary>
    /// Only card index 15 keeps this icon visible; any other index hides it.
    /// </summary>
    public void ChangeCardImage( int nIndex )
    {
		if(nIndex == 15)
			transform.gameObject.SetActive(true);
		else
		{
			transform.gameObject.SetActive(false);
			return;
		}
    }
}
