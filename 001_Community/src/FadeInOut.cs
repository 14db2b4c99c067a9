/*
 * Draws a full-screen texture through the immediate-mode GUI and fades its alpha up or down at
 * mFadeSpeed per second. Setting mbFadeIn or mbFadeOut picks the direction on the next Update, and
 * mbStop holds alpha at mTempAlpha until it is cleared.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
	public Texture2D mFadeInTexture = null;
	public float mFadeSpeed = 0.3f;
	public int mDrawDepth = -1000;
    public float mTempAlpha = 0.5f;
	public float mAlpha;
	private float mFadeDir;
	public bool mbFadeIn = false;
	public bool mbFadeOut = false;
	private Rect mRtScreen;
	private eFadeInOut mFadeing = eFadeInOut.FadeIn_ing;
	public bool mbStop = false;
	private bool mbAlphaInit = false;

	private void Start()
	{
		mRtScreen = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	private void OnGUI()
	{
		// OnGUI can run more than once per frame, and each pass adds a step; at speed 0.3 and a
		// 0.02 s frame, one pass moves alpha by 0.006.
		mAlpha += mFadeDir * mFadeSpeed * Time.deltaTime;
		
        StopState();
		
		Color rtAlpha = GUI.color;
		rtAlpha.a = mAlpha;
		GUI.color = rtAlpha;
		GUI.depth = mDrawDepth;
		if (mFadeInTexture != null)
		{
			GUI.DrawTexture(mRtScreen, mFadeInTexture);
		}
	}

    void StopState()
    {
        if (mbStop)
        {
            if (!mbAlphaInit)
            {
                mbAlphaInit = true;
            }
            mAlpha = Mathf.Clamp01(mTempAlpha);
        }
        else
        {
            // On the first pass after mbStop clears, alpha restarts from mTempAlpha, and the flag
            // limits that reset to once.
            if (mbAlphaInit)
            {
                mbAlphaInit = false;
                mAlpha = mTempAlpha;
            }
            mAlpha = Mathf.Clamp01(mAlpha);
        }
    }
	
	void Update() 
	{
		if (mbFadeOut)
		{
			FadeOut();
		}
		if (mbFadeIn)
		{
			FadeIn();
		}
	}
	
	private void FadeIn()
	{
		mbFadeIn = false;
		mFadeDir = 1;
		mFadeing = eFadeInOut.FadeIn_ing;
	}
	
	private void FadeOut()
	{
		mbFadeOut = false;
		mFadeDir = -1;
		mFadeing = eFadeInOut.FadeOut_ing;
	}
	
	public void SetScreenWidthHeight(float fWidth, float fHeight)
	{
		mRtScreen.width = fWidth;
		mRtScreen.height = fHeight;
	}
	
	public int GetFadeing()
	{
		return (int)mFadeing;
	}
	
}
