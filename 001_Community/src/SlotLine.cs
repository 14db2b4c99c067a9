/*
 * Colors one slot payline, made of a line sprite and two circle sprites, according to its line
 * number. Start calls StageClear, which paints all three sprites transparent white to hide them.
 * LineSetUp stores the line number and calls SetLineColors, which picks one of 30 opaque colors
 * from the number modulo 30 and paints each assigned sprite with it. Both paths write the shared
 * mColor first and then copy it onto the sprites.
 */
using UnityEngine;

public class SlotLine : MonoBehaviour {

	public UISprite mLineSprite = null;
	public UISprite mCircleSprite01 = null;
	public UISprite mCircleSprite02 = null;

	/// <summary>
	/// Last color applied to the sprites; StageClear overwrites it when Start runs, so the value
	/// set here is replaced at that point.
	/// </summary>
	public Color mColor = new Color( 1.0f, 0.0f, 0.0f, 1.0f );

	/// <summary>
	/// Set by LineSetUp and passed on to SetLineColors.
	/// </summary>
	private int mLineNumber = 0;

	// Use this for initialization
	void Start() {
		StageClear();
	}

	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// Hides the line by giving all three sprites a white color with zero alpha; any sprite left
	/// unassigned is skipped.
	/// </summary>
	public void StageClear()
	{
		mColor.r = 1.0f;
		mColor.g = 1.0f;
		mColor.b = 1.0f;
		mColor.a = 0.0f;

		if( mLineSprite != null )
		{
			UISprite lineSprite = mLineSprite.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}

		if( mCircleSprite01 != null )
		{
			UISprite lineSprite = mCircleSprite01.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}

		if( mCircleSprite02 != null )
		{
			UISprite lineSprite = mCircleSprite02.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}
	}

	/// <summary>
	/// Records the line number so SetLineColors can choose the color from it.
	/// </summary>
	public void LineSetUp( int nLine, int nColorIndex )
	{
		mLineNumber = nLine;

		SetLineColors( mLineNumber );
	}

	public void SetLineColors( int nLineNum )
	{
		int nTemp = nLineNum % 30;

		// Each palette entry is fully opaque, so a colored line shows even after StageClear set
		// alpha to 0.
		const float fAlpha = 1.0f;

		switch( nTemp )
		{
			case 1:		//노랑
				mColor = new Color( 0.996f, 0.996f, 0.0f, fAlpha ); // { 254, 254, 0, 255 }
				break;
			case 2:		//초록
				mColor = new Color( 0.1679f, 0.7343f, 0.3632f, fAlpha ); // { 42, 187, 92, 255 }
				break;
			case 3:		//주황
				mColor = new Color( 0.996f, 0.6562f, 0.0f, fAlpha ); // { 254, 167, 0, 255 }
				break;
			case 4:	//자주
				mColor = new Color( 0.6835f, 0.2031f, 0.8671f, fAlpha ); // { 174, 51, 221, 255 }
				break;
			case 5:	//파랑
				mColor = new Color( 0.3984f, 0.7968f, 0.996f, fAlpha ); // { 101, 203, 254 255 }
				break;
			case 6:	//남색
				mColor = new Color( 0.1523f, 0.1679f, 0.75f, fAlpha ); // { 38, 42, 191, 255 }
				break;
			case 7:	//분홍
				mColor = new Color( 0.9726f, 0.2734f, 0.664f, fAlpha ); // { 248, 69, 169, 255 }
				break;
			case 8:	//빨강
				mColor = new Color( 0.6093f, 0.0f, 0.3828f, fAlpha ); // { 155, 0, 97, 255 }
				break;
			case 9:	//진군청
				mColor = new Color( 0.0039f, 0.0f, 0.7304f, fAlpha ); // { 1 , 0, 187, 255 }
				break;
			case 10:	//대황
				mColor = new Color( 0.996f, 0.2148f, 0.0f, fAlpha ); // { 254, 54, 0, 255 }
				break;
			case 11:	//고동
				mColor = new Color( 0.039f, 0.5329f, 0.0f, fAlpha ); // { 10, 136, 0, 255 }
				break;
			case 12:	//연보라
				mColor = new Color( 0.8007f, 0.6093f, 0.9687f, fAlpha ); // { 204, 155, 247, 255 }
				break;
			case 13:	//카키
				mColor = new Color( 0.8476f, 0.7421f, 0.0f, fAlpha ); // { 216, 189, 0, 255 }
				break;
			case 14:	//진보라
				mColor = new Color( 0.8164f, 0.0f, 0.9687f, fAlpha ); // { 208, 0, 247, 255 }
				break;
			case 15:	//하늘색
				mColor = new Color( 0.2695f, 0.7734f, 0.9023f, fAlpha ); // { 68, 197, 230, 255 }
				break;
			case 16:	//살구
				mColor = new Color( 0.996f, 0.4179f, 0.0625f, fAlpha ); // { 254, 106, 16, 255 }
				break;
			case 17:	//연두
				mColor = new Color( 0.5117f, 0.8632f, 0.0859f, fAlpha ); // { 130, 220, 22, 255 }
				break;
			case 18:	//해군
				mColor = new Color( 0.0f, 0.539f, 0.8945f, fAlpha ); // { 0, 138, 228, 255 }
				break;
			case 19:	//보라
				mColor = new Color( 0.371f, 0.0625f, 0.6132f, fAlpha ); // { 95, 16, 156, 255 }
				break;
			case 20:	//비취
				mColor = new Color( 0.2109f, 0.832f, 0.5703f, fAlpha ); // { 54, 212, 146 255 }
				break;
			case 21:	//황토
				mColor = new Color( 0.9101f, 0.996f, 0.4726f, fAlpha ); // { 232, 254, 120, 255 }
				break;
			case 22:	//적황
				mColor = new Color( 0.996f, 0.1992f, 0.3945f, fAlpha ); // { 254, 51, 101, 255 }
				break;
			case 23:	//비추
				mColor = new Color( 0.0f, 0.5976f, 0.996f, fAlpha ); // { 0, 153, 254, 255 }
				break;
			case 24:	//복숭아
				mColor = new Color( 0.996f, 0.7031f, 0.7031f, fAlpha ); // { 254, 180, 180, 255 }
				break;
			case 25:	//옅은 마룬
				mColor = new Color( 0.7968f, 0.1992f, 0.7968f, fAlpha ); // { 203, 51, 203, 255 }
				break;
			case 26:	//진분홍
				mColor = new Color( 0.996f, 0.03164f, 0.3164f, fAlpha );
				break;
			case 27:	//옥
				mColor = new Color( 0.0f, 0.832f, 0.9023f, fAlpha );
				break;
			case 28:	//진녹
				mColor = new Color( 0.0f, 0.539f, 0.0f, fAlpha ); // { 0, 138, 0, 255 }
				break;
			case 29:	//청록
				mColor = new Color( 0.0f, 0.5468f, 0.5468f, fAlpha ); // { 0, 139, 139, 255 }
				break;
			case 0:		//30번 라인일경우 (0번라인은 없음.)
				mColor = new Color( 0.9257f, 0.6953f, 0.0f, fAlpha ); // { 236, 177, 0, 255 }
				break;
			// Reached only for negative line numbers; returning here leaves mColor and the sprites
			// unchanged, so a cleared line stays hidden.
			default:
				return;
		}

		// The line and both circles get the same color here; each sprite is optional and skipped
		// when null.
		if( mLineSprite != null )
		{
			UISprite lineSprite = mLineSprite.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}

		if( mCircleSprite01 != null )
		{
			UISprite lineSprite = mCircleSprite01.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}

		if( mCircleSprite02 != null )
		{
			UISprite lineSprite = mCircleSprite02.gameObject.GetComponent< UISprite >();
			lineSprite.color = mColor;
		}
	}
}
