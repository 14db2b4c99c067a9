/*
 * Shows one character of a number as a sprite. ChangeNumImage maps a digit or symbol to a sprite
 * name and size taken from inspector fields, then sets the UISprite name, the absolute x position
 * and the x/y scale. MovePos shifts the sprite by a relative amount. Start replaces the point,
 * cent and dollar settings with fixed values, so inspector values for those three never take
 * effect.
 */
using UnityEngine;

public class NumPos : MonoBehaviour
{
    public Vector2 mXScale;
    public string mXName;
    public Vector2 mCommaScale;
    public string mCommaName;
    public Vector2 mKilloScale;
    public string mKilloName;
    public Vector2 mMillionScale;
    public string mMillionName;
    public Vector2 mBillionScale;
    public string mBillionName;
    public Vector2 mPointScale;
    public string mPointName;
    public Vector2 mCentScale;
    public string mCentName;
    public Vector2 mDollarScale;
    public string mDollarName;

    /// <summary>
    /// Size chosen by the last accepted character, applied as the local scale.
    /// </summary>
    [System.NonSerialized]
    public Vector2 mNowScale;
    /// <summary>
    /// Indexed by digit value, so both arrays need ten entries.
    /// </summary>
    public Vector2[] mNumScale = new Vector2[10];
    public string[] mNumName = new string[10];

	// Use this for initialization
	void Start () 
    {
        mPointScale = new Vector2(29,56);
        mPointName = "point";
        mCentScale = new Vector2(39, 56);
        mCentName = "cent";
        mDollarScale = new Vector2(37, 56);
        mDollarName = "dollar";
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    /// <summary>
    /// Accepts '0'–'9', ',', 'K', 'M', 'B', 'X', '.', 'C' and '$'. Any other character, including
    /// lowercase letters, returns before sprite, position or scale change. Example: '7' gives
    /// mNumName[7] and mNumScale[7].
    /// </summary>
    public void ChangeNumImage(char nChar, float fPosX)
    {
        string strImageName = string.Empty;
        if( nChar == '0') 
        {
            strImageName = mNumName[0];
            mNowScale = mNumScale[0];
        }
        else if( nChar == '1' )
        {
            strImageName = mNumName[1];
            mNowScale = mNumScale[1];
        }
        else if( nChar == '2' )
        {
            strImageName = mNumName[2];
            mNowScale = mNumScale[2];
        }
        else if( nChar == '3' )
        {
            strImageName = mNumName[3];
            mNowScale = mNumScale[3];
        }
        else if( nChar == '4' )
        {
            strImageName = mNumName[4];
            mNowScale = mNumScale[4];
        }
        else if( nChar == '5' )
        {
            strImageName = mNumName[5];
            mNowScale = mNumScale[5];
        }
        else if( nChar == '6' )
        {
            strImageName = mNumName[6];
            mNowScale = mNumScale[6];
        }
        else if( nChar == '7' )
        {
            strImageName = mNumName[7];
            mNowScale = mNumScale[7];
        }
        else if( nChar == '8' )
        {
            strImageName = mNumName[8];
            mNowScale = mNumScale[8];
        }
        else if (nChar == '9')
        {
            strImageName = mNumName[9];
            mNowScale = mNumScale[9];
        }
        else if( nChar == ',' )
        {
            strImageName = mCommaName;
            mNowScale = mCommaScale;
        }
        else if( nChar == 'K' )
        {
            strImageName = mKilloName;
            mNowScale = mKilloScale;
        }
        else if( nChar == 'M' )
        {
            strImageName = mMillionName;
            mNowScale = mMillionScale;
        }
        else if( nChar == 'B' )
        {
            strImageName = mBillionName;
            mNowScale = mBillionScale;
        }
        else if( nChar == 'X' )
        {
            strImageName = mXName;
            mNowScale = mXScale;
        }
        else if (nChar == '.')
        {
            strImageName = mPointName;
            mNowScale = mPointScale;
        }
        else if (nChar == 'C')
        {
            strImageName = mCentName;
            mNowScale = mCentScale;
        }
        else if (nChar == '$')
        {
            strImageName = mDollarName;
            mNowScale = mDollarScale;
        }
        else
        {
            return;
        }

        // Needs a UISprite on the same GameObject.
        UISprite nGetSprite = gameObject.GetComponent<UISprite>();
        nGetSprite.spriteName = strImageName;

        Vector3 vPos = transform.localPosition;
        vPos.x = fPosX;
        transform.localPosition = vPos;

        // Only x and y are replaced and z keeps its current value. After Start, '.' gives a scale
        // of (29, 56).
        Vector2 vScale;
        vScale = transform.localScale;
        vScale.x = mNowScale.x;
        vScale.y = mNowScale.y;
        transform.localScale = vScale;
    }

    /// <summary>
    /// Adds to the current x, unlike ChangeNumImage, which sets x outright.
    /// </summary>
    public void MovePos(float fPosX)
    {
        Vector3 vPos = transform.localPosition;
        vPos.x += fPosX;
        transform.localPosition = vPos;
    }
}
