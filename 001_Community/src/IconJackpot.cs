/*
 * Controls the jackpot icon's two-part animation: a SpriteAni on mJackpot and a ColorAlphaChange
 * on mJackpotBg, each looked up per call and skipped when absent. StageClear resets both and hides
 * the background, and AniPlay shows the background and starts both.
 */
using UnityEngine;

public class IconJackpot : MonoBehaviour 
{
	public UISprite mJackpot;
	public UISprite mJackpotBg;
	
	public void StageClear()
	{
		SpriteAni mIconAni = mJackpot.gameObject.GetComponent<SpriteAni>();
		if( mIconAni != null )
			mIconAni.StageClear();
			
		ColorAlphaChange bgChange = mJackpotBg.gameObject.GetComponent<ColorAlphaChange>();
		if( bgChange != null )
		{
			bgChange.StageClear();
			bgChange.gameObject.SetActive( false );
		}
    }

    public void AniPlay()
    {
        SpriteAni mIconAni = mJackpot.gameObject.GetComponent<SpriteAni>();
        if (mIconAni != null)
            mIconAni.AniPlay();

        ColorAlphaChange bgChange = mJackpotBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        {
            bgChange.gameObject.SetActive(true);
            bgChange.AniPlay();
        }
    }

    /// <summary>
    /// Unlike the bonus icon, stopping also calls AniStartPos on the background so the next AniPlay
    /// starts from its starting position.
    /// </summary>
    public void StopAniPlay()
    {
        SpriteAni mIconAni = mJackpot.gameObject.GetComponent<SpriteAni>();
        if (mIconAni != null)
            mIconAni.StopAniPlay();

        ColorAlphaChange bgChange = mJackpotBg.gameObject.GetComponent<ColorAlphaChange>();
        if (bgChange != null)
        {
            bgChange.gameObject.SetActive(false);
            bgChange.AniStartPos();
        }
    }
    
    /// <summary>
    /// Only card index 12 keeps this icon visible; any other index hides it.
    /// </summary>
    public void ChangeCardImage( int nIndex )
    {
		if(nIndex == 12)
			transform.gameObject.SetActive(true);
		else
		{
			transform.gameObject.SetActive(false);
			return;
		}
    }
}
