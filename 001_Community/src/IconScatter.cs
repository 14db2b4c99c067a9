/*
 * Controls the scatter icon, whose two foreground sprites and background all animate through
 * ColorAlphaChange. StageClear resets each sprite and hides the background. AniPlay starts all
 * three and shows the background, while StopAniPlay stops the two foreground sprites and hides the
 * background.
 */
using UnityEngine;

public class IconScatter : MonoBehaviour 
{
	public UISprite  mScatter;
	public UISprite  mScatterBg;
	public UISprite  mScatter2;
	
	/// <summary>
	/// Here the sprite fields themselves are null-checked, but a present sprite without
	/// ColorAlphaChange throws.
	/// </summary>
	public void StageClear()
	{
		if( mScatter != null )
			mScatter.gameObject.GetComponent<ColorAlphaChange>().StageClear();
		if( mScatter2 != null )
			mScatter2.gameObject.GetComponent<ColorAlphaChange>().StageClear();
		
		if( mScatterBg != null )
		{
			mScatterBg.gameObject.GetComponent<ColorAlphaChange>().StageClear();
			mScatterBg.gameObject.SetActive( false );
		}
	}

    /// <summary>
    /// Here the opposite holds: missing components are skipped, but an unassigned sprite field
    /// throws.
    /// </summary>
    public void AniPlay()
    {
        ColorAlphaChange mIconColor = mScatter.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
            mIconColor.AniPlay();
        
        mIconColor = mScatter2.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
            mIconColor.AniPlay();

        mIconColor = mScatterBg.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
        {
            mIconColor.gameObject.SetActive(true);
            mIconColor.AniPlay();
        }
    }

    public void StopAniPlay()
    {
        ColorAlphaChange mIconColor = mScatter.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
            mIconColor.StopAniPlay();

        mIconColor = mScatter2.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
            mIconColor.StopAniPlay();

        // The background is only hidden here; its animation is not stopped.
        mIconColor = mScatterBg.gameObject.GetComponent<ColorAlphaChange>();
        if (mIconColor != null)
        {
            mIconColor.gameObject.SetActive(false);
        }
    }

    public void ChangeCardImage( int nIndex )
    {
		// Only card index 100 keeps this icon visible; any other index hides it.
		if(nIndex == 100)
			transform.gameObject.SetActive(true);
		else
		{
			transform.gameObject.SetActive(false);
			return;
		}
    }
}
