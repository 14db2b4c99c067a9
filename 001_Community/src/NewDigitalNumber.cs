/*
 * Draws a number as a row of child sprites, one per character, each sprite named by strNumberName
 * followed by that character. InitNumber formats a value with commas, a dollar or cents form, or a
 * K/M/B cut, then hands the string to SetNumber. SetNumber picks LeftArray, CenterArray or
 * RightArray, which reuse, add or destroy children and place them. In counting or random mode,
 * InitNumber only arms shared state (bUpdate, bCountingStart, fNowTime). Update then drives the
 * display each frame and ends with an optional scale pop and a SendMessage to obReceiver.
 * Per-character tables can swap sprites, shift them vertically or resize them.
 */
using UnityEngine;
public class NewDigitalNumber : MonoBehaviour 
{
	/// <summary>
	/// One entry matched from a resize table: the character, the sprite suffix used in its place,
	/// and a value that is a scale or a y position depending on the table; bNewData is true only
	/// when an entry matched.
	/// </summary>
	[System.Serializable]
	public struct stReSizeData
	{
		public string strReSizeName;
		public string strFileName;
		public float fReSizeValue;
		public bool bNewData;
		/// <summary>
		/// Resets to the no-match state; fReSizeValue starts at 1 so an unmatched entry reads as
		/// unscaled.
		/// </summary>
		public void InitData()
		{
			this.strReSizeName = string.Empty;
			this.strFileName  = string.Empty;
			this.fReSizeValue = 1f;
			this.bNewData = false;
		}
	}
	/// <summary>
	/// Alignment of the digit row; SetNumber sends any other value to CenterArray.
	/// </summary>
	public enum NumberType
	{
		eLeft  = 0,
		eCenter = 1,
		eRight = 2,
	}

	/// <summary>
	/// Prefix of every digit sprite name; with the default set in Start, '7' becomes sprite "Num_7"
	/// and ',' becomes "Num_,".
	/// </summary>
	public string strNumberName = string.Empty;
	/// <summary>
	/// Instantiated for each added character; it must carry a UISprite because the layout methods
	/// fetch one from every child.
	/// </summary>
	public GameObject gb_NumberPrefab;

	public NumberType eNumberType;

	/// <summary>
	/// bDollarUse shows values of 1 or more with a leading "$" and smaller ones as cents with a
	/// trailing "C"; InitNumber honours it only when bCommaUse is also set.
	/// </summary>
	public bool bDollarUse = false;
	public bool bCommaUse = true;
	public bool bAniUse = false;
	public bool bColorUse = false;
	
	/// <summary>
	/// Target value; InitNumber overwrites it with the cents amount when a dollar value below 1 is
	/// shown, so 0.25 is stored back as 25.
	/// </summary>
	public double  nDigitalNumber = 0;
	public string  strDigitalString = string.Empty;
	
	/// <summary>
	/// Inspector triggers: Update clears the flag and replays InitNumber with nDigitalNumber or
	/// SetNumber with strDigitalString; the number test wins if both are set.
	/// </summary>
	public bool bNumberTest = false;
	public bool bStringTest = false;

	public bool bRandomNumber = false;
	
	/// <summary>
	/// Seconds before counting shows anything, or how long random digits cycle; both compare
	/// against fNowTime, which starts at zero in the Set...Counting methods.
	/// </summary>
	public float fDelayTime = 0f;

	public bool    bNumberCounting = false;
	/// <summary>
	/// Count length in seconds on the same clock as fDelayTime, so the lerp fraction fNowTime /
	/// fUpdateTime includes the delay.
	/// </summary>
	public float   fUpdateTime   = 2f;
	/// <summary>
	/// When set, InitNumber counts up from the previous target instead of from zero.
	/// </summary>
	public bool    m_bUpdateNumberCounting = false;

	/// <summary>
	/// On finish, x and y scale are multiplied by fScale and restored after fReturnScaleTime
	/// seconds.
	/// </summary>
	public bool    bNumberScale = false;
	public float   fScale        = 1.3f;
	public float   fReturnScaleTime = 0.5f;

	/// <summary>
	/// Routes InitNumber through CutNumber for K/M/B abbreviation.
	/// </summary>
	public bool    bCutNumber    = false;

	/// <summary>
	/// Value on screen during counting, or the digit being cycled in random mode.
	/// </summary>
	double nBeforeNumber = 0;
	/// <summary>
	/// Value the lerp starts from: zero, or the previous target when counting resumes.
	/// </summary>
	double nStartNumber  = 0f;
	
	/// <summary>
	/// True while a count runs; SetNumber reparses its input as a number while this is set.
	/// </summary>
	bool  bCountingStart = false;
	/// <summary>
	/// Scale captured at the start of a pop and restored by InitScale.
	/// </summary>
	Vector3 vOriginalScale;

	/// <summary>
	/// Number of powers of ten the CutNumber thresholds are raised by.
	/// </summary>
	public int    nCutPos     = 1;

	//--resize
	public string[] strReSizeX;
	/// <summary>
	/// Width table: parallel arrays keyed by the single character in strReSizeX; strFileNameX and
	/// fReSizeX must be at least as long as strReSizeX.
	/// </summary>
	public string[] strFileNameX;
	public float[]  fReSizeX;

	/// <summary>
	/// Height table with the same layout; fReSizeY is written as the sprite's local y position.
	/// </summary>
	public string[] strReSizeY;
	public string[] strFileNameY;
	public float[]  fReSizeY;

	//--frame color set
	public bool bInitColor = false;
	/// <summary>
	/// Given to newly added children when bColorUse is set and to every sprite by ColorChange;
	/// bInitColor requests one ColorChange on the next SetNumber.
	/// </summary>
	public Color mColorTint = new Color(0.25f, 0.25f, 0.25f, 1f);

	//--update frame
	float fNowTime;
	/// <summary>
	/// Gates all counting and random work in Update; fNowTime is the elapsed time of that work.
	/// </summary>
	bool bUpdate;

	//--return 
	public GameObject obReceiver;
	/// <summary>
	/// Method name sent to obReceiver when a count or random cycle ends; empty means
	/// "NewDigitalNumber".
	/// </summary>
	public string strMessage;

	/// <summary>
	/// Alpha tween settings applied to each child by AlphaAnimation; the flag is consumed on the
	/// first Update that finds children.
	/// </summary>
	public bool m_bAlphaAni = false;
	
	public float m_AlphaDuration;
	
	public float m_AlphaValue1;
	
	public float m_AlphaValue2;
	
	public float m_DelayTime;

	// Use this for initialization
	void Start () 
	{
		// Only objects not named ResultImageNumber or ResultImageNumber2 get the default prefix,
		// so those two keep whatever the Inspector holds, even empty.
		if(gameObject.name != "ResultImageNumber" && gameObject.name != "ResultImageNumber2") 
		{
			if(strNumberName == string.Empty)
				strNumberName = "Num_";
		}
	}

	/// <summary>
	/// Parses with double.Parse under the current culture, so an unparsable string throws, then
	/// formats with group separators and no decimals: "1234567" becomes "1,234,567" in an English
	/// culture and "12.6" rounds to "13".
	/// </summary>
	public string MakeCurrencySeparator(string Num) 
	{
		string sRet = string.Format("{0:#,0}", double.Parse(Num));
		string str = string.Format("{0}", sRet);
		return str;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bNumberTest)
		{
			bNumberTest = false;
			InitNumber(nDigitalNumber);
		}
		else if(bStringTest)
		{
			bStringTest = false;
			SetNumber(strDigitalString);
		}
		
		// Nothing below runs until InitNumber or a Set...Counting call sets bUpdate.
		if(bUpdate)
		{
			// Counting takes priority; InitNumber clears bCountingStart in random-only mode so the
			// random branch is reached.
			if(bCountingStart)
			{
				// Time accrues during the delay too, so with fDelayTime 0.5 and fUpdateTime 2 the
				// first shown value already uses a fraction of 0.25.
				fNowTime += Time.deltaTime;
				if(fDelayTime > fNowTime)
				{
					return;
				}
				
				int num = 0;
				// The 0.02 margin stops the count once the lerped value is within 0.02 of the
				// target, and the count also stops once fUpdateTime has passed, so float error
				// cannot keep the loop running forever.
				if(nDigitalNumber  - 0.02f >nBeforeNumber && fNowTime < fUpdateTime) 
				{
					// Mathf.Lerp clamps the fraction to 0..1; with start 0, target 500 and
					// fNowTime 1 of 2 seconds, 250 is shown.
					nBeforeNumber = (double)Mathf.Lerp((float)nStartNumber, (float)nDigitalNumber, fNowTime / fUpdateTime);
					// Only the whole part is shown while counting; the formatted final value
					// replaces it below.
					num = Mathf.FloorToInt((float)nBeforeNumber);
					string sNum = num.ToString();
					SetNumber(sNum);
				}
				else
				{
					// bCountingStart is cleared before the final SetNumber so a string with "$",
					// commas or "C" skips the numeric reparse in SetNumber.
					bUpdate 		= false;
					bCountingStart 	= false;
					
					if(!bCommaUse)
					{
						string str;
						if(bDollarUse)
						{
							// Below 1 the amount is shown as cents, so 0.25 becomes "25C".
							if(nDigitalNumber >= 1)
							{
								str = "$" + nDigitalNumber.ToString();
							}
							else
							{
								str = (nDigitalNumber*100).ToString() + "C";
							}
						}
						else
						{
							str = nDigitalNumber.ToString();
						}
						SetNumber(str);
					}
					else
					{
						string str;
						if(bDollarUse)
						{
							if(nDigitalNumber >= 1)
							{
								str = "$" + MakeCurrencySeparator(nDigitalNumber.ToString());
							}
							else
							{
								str = MakeCurrencySeparator((nDigitalNumber*100).ToString()) + "C";
							}
						}
						else
						{
							str = MakeCurrencySeparator(nDigitalNumber.ToString());
						}
						SetNumber(str);
					}
					
					if(bNumberScale)
					{
						// The scale is captured fresh each time; Invoke calls InitScale by name
						// after fReturnScaleTime to restore it.
						vOriginalScale = transform.localScale;
						Vector3 tempScale = vOriginalScale;
						
						tempScale.x = vOriginalScale.x * fScale;
						tempScale.y = vOriginalScale.y * fScale;
						
						transform.localScale = tempScale;
						
						Invoke("InitScale", fReturnScaleTime);
					}
					
					if(null != obReceiver)
					{
						if(string.IsNullOrEmpty(strMessage))
						{
							// DontRequireReceiver keeps SendMessage from logging an error when
							// nothing on obReceiver has the method.
							obReceiver.SendMessage("NewDigitalNumber", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							obReceiver.SendMessage(strMessage, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			else if(bRandomNumber)
			{
				// Random mode: until fDelayTime passes, each frame shows the next digit 0..9;
				// afterwards the last cycled digit stays, not nDigitalNumber.
				fNowTime += Time.deltaTime;
				if(fDelayTime < fNowTime)
				{
					bUpdate = false;
					SetNumber(nBeforeNumber.ToString());
					
					if(bNumberScale)
					{
						vOriginalScale = transform.localScale;
						Vector3 tempScale = vOriginalScale;
						
						tempScale.x = vOriginalScale.x * fScale;
						tempScale.y = vOriginalScale.y * fScale;
						
						transform.localScale = tempScale;
						
						Invoke("InitScale", fReturnScaleTime);
					}
					
					if(null != obReceiver)
					{
						if(string.IsNullOrEmpty(strMessage))
						{
							obReceiver.SendMessage("NewDigitalNumber", SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							obReceiver.SendMessage(strMessage, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				else
				{
					// Wraps 9 back to 0; one digit per frame, so the cycling speed follows the
					// frame rate.
					nBeforeNumber++;
					nBeforeNumber %= 10;
					
					SetNumber(nBeforeNumber.ToString());
				}
			}
			
		}

		// m_bAlphaAni is cleared only after the call, so the check inside AlphaAnimation sees it
		// true and every child gets a new TweenAlpha; with no children the flag waits for a later
		// frame.
		if(0 < transform.childCount && m_bAlphaAni)
		{
			AlphaAnimation(transform.childCount);
			m_bAlphaAni = false;
		}
	}

	#region member function
	//return now number
	public double GetDigitalNum()
	{		
		return nDigitalNumber;
	}

	/// <summary>
	/// Defers the recolour: the next SetNumber calls ColorChange once and clears the flag.
	/// </summary>
	public void InitColor()
	{
		bInitColor = true;
	}

	//init number
	public void InitNumber(double nValue)
	{
		// Runs before nDigitalNumber is overwritten because it reads the old target through
		// GetDigitalNum as the start value.
		if(m_bUpdateNumberCounting)
		{
			SetUpdateNumberCounting();
		}

		nDigitalNumber = nValue;
		// Needs an Animation component on this object when bAniUse is set.
		if(bAniUse)
			GetComponent<Animation>().Play();
		
		// Both modes clear the children and leave drawing to Update; bCountingStart ends up true
		// only for counting, so random alone reaches Update's random branch.
		if(bNumberCounting || bRandomNumber)
		{
			SetNumberCounting();
			bCountingStart = bNumberCounting;
		}		
		else
		{
			// bDollarUse is honoured only inside this branch; CutNumber reads bCommaUse separately
			// for its own separators.
			if(bCommaUse)
			{
				string _number;
				if(bDollarUse)
				{
					if(bCutNumber)
					{
						if(nDigitalNumber >= 1)
						{
							// An object named LineImageNum gets the cut value without the "$".
							if(gameObject.name == "LineImageNum")
							{
								_number = CutNumber(nDigitalNumber);
							}
							else
							{
								_number = "$" + CutNumber(nDigitalNumber);
							}
						}
						else
						{
							// The cents amount is written back into nDigitalNumber.
							nDigitalNumber = nValue*100;
							_number = nDigitalNumber + "C";
						}
					}
					else
					{
						if(nDigitalNumber >= 1)
						{
							_number = "$" + MakeCurrencySeparator(nDigitalNumber.ToString());
						}
						else
						{
							nDigitalNumber = nValue*100;
							_number = nDigitalNumber + "C";
						}
					}
				}
				else
				{
					if(bCutNumber)
					{
						_number = CutNumber(nDigitalNumber);
					}
					else
					{
						// Plain ToString, so no group separators here even though bCommaUse is
						// set.
						_number = nDigitalNumber.ToString();
					}
				}
				
				SetNumber(_number);
			}
			else
			{
				if(bCutNumber)
				{
					SetNumber(CutNumber(nDigitalNumber));
				}
				else
				{
					SetNumber(nDigitalNumber.ToString());
				}
			}
		}
	}
	
	public void SetNumber(string strNumber)
	{
		// While counting, the string must parse as a double; it is multiplied by 100, divided back
		// and re-rendered with ToString, so "250" stays "250", and a "$" or "C" makes double.Parse
		// throw.
		if(bCountingStart)
		{
			double temp = double.Parse(strNumber);
			double tempValue = temp*100;
			strNumber = (tempValue / 100).ToString();
		}
		
		switch(eNumberType)
		{
		case NumberType.eLeft:
			LeftArray(strNumber);
			break;
		case NumberType.eCenter:
			CenterArray(strNumber);
			break;
		case NumberType.eRight:
			RightArray(strNumber);
			break;
		default:
			CenterArray(strNumber);
			break;
		}
		
		// Colour is applied after layout so children added in this call are included.
		if(bInitColor)
		{
			ColorChange();
			bInitColor = false;
		}
	}
	
	/// <summary>
	/// Lays characters left to right from x = 0, each offset by the width of the previous sprite,
	/// reusing child i for character i. The three branches cover equal, larger and smaller child
	/// counts: extra characters get a new prefab child and surplus children are destroyed. A space
	/// advances by the previous sprite's width and leaves its child untouched, so "1 2" with
	/// 20-wide digits puts them at 0 and 40.
	/// </summary>
	public void LeftArray(string strNumber)
	{
		int newCount = strNumber.Length;
		int oldCount = transform.childCount;
		
		if(newCount == oldCount)
		{
			Vector3 vNewPos;
			
			float fPos  = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(int i=0; i<oldCount; ++i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				// fTemp is not updated on a space, so the space repeats the previous sprite's
				// width.
				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = fPos;

				// A height entry swaps the sprite and sets y; otherwise y goes back to 0 so an
				// earlier offset does not persist.
				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				// A width entry only swaps the sprite here; its scale value is not used in this
				// method.
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				// MakePixelPerfect sizes the sprite to its final image, so the width read next
				// reflects any swap.
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
		}
		else if(newCount > oldCount)
		{			
			int i=0;
			
			Vector3 vNewPos;
			GameObject gb_number;
			
			float fPos  = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(i=0; i<oldCount; ++i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				//===spriteName
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				//===position
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = fPos;

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				//====size
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			

			for(i=oldCount; i<newCount; ++i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				// New children are appended, so child index i matches character i on the next
				// call.
				gb_number = NGUITools.AddChild(gameObject, gb_NumberPrefab);
				UISprite uiSprite_num = gb_number.GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();
				
				//--nowAdd
				if(bColorUse)
				{
					uiSprite_num.color = mColorTint;
				}
				
				// For new children the sprite is named before the space check, so a space child
				// shows the prefix followed by a space.
				fPos    += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				vNewPos = gb_number.transform.localPosition;
				vNewPos.x = fPos;
				
				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}

				gb_number.transform.localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}		
		}
		else
		{
			int i=0;
			
			Vector3 vNewPos;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(i=0; i<newCount; ++i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = fPos;
				
				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}

				transform.GetChild(i).localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
			
			// Destroy takes effect at frame end, so childCount still includes these children until
			// then.
			for(i=newCount; i<oldCount; ++i)
			{
				GameObject obTemp = transform.GetChild(i).gameObject;
				Destroy(obTemp);
			}
		}
	}
	
	/// <summary>
	/// Mirror of LeftArray: characters are placed from the last one leftward at x = -offset, so the
	/// row's right end stays at zero. In the equal-count branch a width entry also sets the child's
	/// x scale to fReSizeValue and advances by that value instead of the sprite width, while
	/// unmatched children get x scale 1; the other branches only swap the sprite.
	/// </summary>
	public void RightArray(string strNumber)
	{
		int newCount = strNumber.Length;
		int oldCount = transform.childCount;
		
		if(newCount == oldCount)
		{
			Vector3 vNewPos;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(int i=newCount-1; i>=0; --i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = -fPos;

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				//====size
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
					Vector3 vTempScale = transform.GetChild(i).localScale;
					vTempScale.x = stSizeData.fReSizeValue;					
					transform.GetChild(i).localScale = vTempScale;
					fTemp = stSizeData.fReSizeValue;
				}
				else
				{
					Vector3 vTempScale = transform.GetChild(i).localScale;
					vTempScale.x = 1;					
					transform.GetChild(i).localScale = vTempScale;
					fTemp = uiSprite_num.width;
				}
			}			
		}
		else if(newCount > oldCount)
		{		
			int i=0;
			
			Vector3 vNewPos;
			GameObject gb_number;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			// New children for the rightmost characters are created first and placed through their
			// own reference, so they are appended in reverse character order; the loop below
			// continues leftward from the same offset.
			for(i=newCount-1; i>=oldCount; --i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				gb_number = NGUITools.AddChild(gameObject, gb_NumberPrefab);
				UISprite uiSprite_num = gb_number.GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();
				
				//--nowAdd
				if(bColorUse)
				{
					uiSprite_num.color = mColorTint;
				}
				
				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}

				vNewPos = gb_number.transform.localPosition;
				vNewPos.x = -fPos;

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				gb_number.transform.localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}
			
			for(i=oldCount-1; i>=0; --i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = -fPos;

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
		}
		else
		{
			int i=0;
			
			Vector3 vNewPos;
			
			float fPos = 0;
			float fTemp = 0;
			
			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(i=newCount-1; i>=0; --i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = -fPos;

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				//====size
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
			
			// Surplus children are removed from the end, keeping indices below newCount intact.
			for(i=oldCount-1; i>=newCount; --i)
			{
				GameObject obTemp = transform.GetChild(i).gameObject;
				Destroy(obTemp);
			}
		}
	}
	
	/// <summary>
	/// Places characters around the middle using fTotalNumSize, the summed child widths. The equal
	/// and growing branches place from the last character leftward at x = total/2 - offset. The
	/// shrinking branch places left to right from zero, then shifts every child by its own width
	/// minus half the total.
	/// </summary>
	public void CenterArray(string strNumber)
	{
		int newCount = strNumber.Length;
		int oldCount = transform.childCount;
		
		float fTotalNumSize = 0;

		if(newCount == oldCount)
		{
			Vector3 vNewPos;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			// The total is measured from the sprites shown before this call, not from the new
			// characters.
			for(int i=0; i<oldCount; ++i)
			{
				fTotalNumSize += transform.GetChild(i).GetComponent<UISprite>().width;
			}

			for(int i=newCount-1; i>=0; --i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;

				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();				
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = -fPos;
				vNewPos.x += fTotalNumSize * 0.5f;				
				
				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
		}
		else if(newCount > oldCount)
		{						
			int i=0;
			
			Vector3 vNewPos;
			GameObject gb_number;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			fTotalNumSize = 0;
			// New children are created first so the total below spans all newCount children; they
			// are appended in reverse character order and renamed by index in the next loop.
			for(i=newCount-1; i>=oldCount; --i)			
			{
				gb_number = NGUITools.AddChild(gameObject, gb_NumberPrefab);
				UISprite uiSprite_num = gb_number.GetComponent<UISprite>();				
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();

				if(bColorUse)
				{
					uiSprite_num.color = mColorTint;
				}
			}			
			
			for(i=0; i<newCount; ++i)
			{
				fTotalNumSize += transform.GetChild(i).GetComponent<UISprite>().width;
			}
			
			for(i=newCount-1; i>=0; --i)			
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;
				
				if(strNumber[i] == ' ')
				{
					continue;			
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();				
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();

				//--position
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x = -fPos;
				vNewPos.x += fTotalNumSize * 0.5f;			
				
				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				//=====size
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}			
		}
		else
		{			
			int i=0;
			
			Vector3 vNewPos;
			
			float fPos = 0;
			float fTemp = 0;

			stReSizeData stSizeData;
			stReSizeData stPosData;

			for(i=0; i<newCount; ++i)
			{
				stSizeData = LeftRightScaleCheck(strNumber[i]);
				stPosData = UpDownPosCheck(strNumber[i]);

				fPos += fTemp;				
				
				if(strNumber[i] == ' ')
				{
					continue;
				}
				
				UISprite uiSprite_num = transform.GetChild(i).GetComponent<UISprite>();
				uiSprite_num.spriteName = strNumberName + strNumber[i].ToString();
				uiSprite_num.MakePixelPerfect();

				fTotalNumSize += transform.GetChild(i).GetComponent<UISprite>().width;

				vNewPos = transform.GetChild(i).localPosition;
				// In this shrinking branch digits are placed left to right from zero; the row is
				// moved onto the same centre as the other two branches once its width is known.
				vNewPos.x = fPos;
				BriredorDebug.Log("4895489490805840-549540980908590490849059802358 new Pos : " + vNewPos);

				if(stPosData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stPosData.strFileName;
					vNewPos.y = stPosData.fReSizeValue;
				}
				else
				{
					vNewPos.y = 0f;
				}
				
				transform.GetChild(i).localPosition = vNewPos;
				
				if(stSizeData.bNewData)
				{
					uiSprite_num.spriteName = strNumberName + stSizeData.strFileName;
					fTemp = uiSprite_num.width * stSizeData.fReSizeValue;
				}
				else
				{
					fTemp = uiSprite_num.width * 1f;
				}
				
				uiSprite_num.MakePixelPerfect();
				
				fTemp = uiSprite_num.width;
			}

			// With three 20-wide digits placed at 0, 20 and 40, the total is 60 and each moves by
			// 20 - 30, ending at -10, 10 and 30.
			for(i=0; i<newCount; ++i)
			{
				vNewPos = transform.GetChild(i).localPosition;
				vNewPos.x += transform.GetChild(i).GetComponent<UISprite>().width - fTotalNumSize * 0.5f;
				transform.GetChild(i).localPosition = vNewPos;
			}
			
			for(i=oldCount-1; i>=newCount; --i)
			{
				GameObject obTemp = transform.GetChild(i).gameObject;
				Destroy(obTemp);
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke after a pop; restores the scale captured when the pop began.
	/// </summary>
	public void InitScale()
	{
		transform.localScale = vOriginalScale;
	}
	
	/// <summary>
	/// Starts a count from zero: clears the timer and displayed value, arms Update through bUpdate
	/// and bCountingStart and removes all digit children, which the first SetNumber rebuilds.
	/// </summary>
	public void SetNumberCounting()
	{
		nBeforeNumber = 0;
		nStartNumber = 0f;
		fNowTime = 0f;
		bUpdate = true;
		bCountingStart 	= true;

		DestroyNum();
	}

	/// <summary>
	/// Same as SetNumberCounting but starts from the current target, so a change from 100 to 300
	/// counts upward from 100.
	/// </summary>
	public void SetUpdateNumberCounting()
	{
		nBeforeNumber = GetDigitalNum();
		nStartNumber  = nBeforeNumber;
		fNowTime = 0f;
		bUpdate = true;
		bCountingStart 	= true;

		DestroyNum();
	}

	//--resize
	public stReSizeData LeftRightScaleCheck(char strCheck)
	{
		// The loop does not stop at a match, so the last matching entry wins; no match returns the
		// InitData defaults with bNewData false.
		stReSizeData stSizeData = new stReSizeData();
		stSizeData.InitData();

		string tempCheck = strCheck.ToString();

		for(int i=0; i<strReSizeX.Length; ++i)
		{
			if(tempCheck.CompareTo(strReSizeX[i]) == 0)
			{
				stSizeData.strReSizeName = strReSizeX[i];
				stSizeData.strFileName = strFileNameX[i];
				stSizeData.fReSizeValue = fReSizeX[i];
				stSizeData.bNewData = true;
			}
		}

		return stSizeData;
	}
	
	public stReSizeData UpDownPosCheck(char strCheck)
	{
		// Same lookup over the height table.
		stReSizeData stSizeData = new stReSizeData();
		stSizeData.InitData();
		
		string tempCheck = strCheck.ToString();
		
		for(int i=0; i<strReSizeY.Length; ++i)
		{
			if(tempCheck.CompareTo(strReSizeY[i]) == 0)
			{
				stSizeData.strReSizeName = strReSizeY[i];
				stSizeData.strFileName = strFileNameY[i];
				stSizeData.fReSizeValue = fReSizeY[i];
				stSizeData.bNewData = true;
			}
		}
		
		return stSizeData;
	}

	/// <summary>
	/// Truncates to a whole number and abbreviates with B, M or K; each threshold is a unit times
	/// 10^nCutPos, so with nCutPos 1, 9,999 stays "9,999", 25,000 becomes "25K" and 5,000,000
	/// becomes "5,000K". Negative input returns an empty string.
	/// </summary>
	public string CutNumber(double nNumber)
	{
		if(nNumber < 0)
		{
			return string.Empty;
		}
		
		double size = 1;

		// nCutPos of 0 or less leaves size at 1, giving thresholds of 1,000, one million and one
		// billion.
		for(int i=0; i<nCutPos; ++i)
		{
			size *= 10;
		}

		double nTemp;
		string fileAddName;

		if(nNumber >= (1000000000 * size))
		{
			nTemp = nNumber * 0.000000001;
			// The cast to long drops the fraction, so 12.9 billion shows as "12B".
			long add = (long)nTemp;
			if(bCommaUse)
			{
				// N0 uses the current culture's group separator and no decimals.
				fileAddName = add.ToString("N0") + "B";
			}
			else
			{
				fileAddName = add.ToString() + "B";
			}
		}
		else if((1000000000 * size) > nNumber && nNumber >= (1000000 * size))
		{
			nTemp = nNumber * 0.000001;
			long add = (long)nTemp;
			if(bCommaUse)
			{
				fileAddName = add.ToString("N0") + "M";
			}
			else
			{
				fileAddName = add.ToString() + "M";
			}
		}
		else if((1000000 * size) > nNumber && nNumber >= (1000 * size))
		{
			nTemp = nNumber * 0.001;
			long add = (long)nTemp;
			if(bCommaUse)
			{
				fileAddName = add.ToString("N0") + "K";
			}
			else
			{
				fileAddName = add.ToString() + "K";
			}
		}
		else
		{
			long add = (long)nNumber;
			if(bCommaUse)
			{
				fileAddName = add.ToString("N0");
			}
			else
			{
				fileAddName = add.ToString();
			}
		}

		return fileAddName;
	}
	
	/// <summary>
	/// GetComponentsInChildren also returns a UISprite on this object itself; each found sprite
	/// gets the tint or opaque white.
	/// </summary>
	public void ColorChange()
	{
		if(bColorUse)
		{			
			foreach(UISprite child in transform.GetComponentsInChildren<UISprite>())
			{
				child.color = mColorTint;			
			}
		}
		else
		{			
			foreach(UISprite child in transform.GetComponentsInChildren<UISprite>())
			{
				child.color = new Color(1, 1, 1, 1f);			
			}
		}
	}

	public void ShowNumber(bool bShow)
	{
		gameObject.SetActive(bShow);
	}

	public void DestroyNum()
	{
		// Destroy is deferred to frame end, so childCount stays constant during this loop and
		// every child is reached.
		for(int i=0; i<gameObject.transform.childCount; ++i)
		{
			Transform tf = transform.GetChild(i);
			Destroy(tf.gameObject);
		}
	}

	#endregion

	#region alpha animaion	
	/// <summary>
	/// Adds a TweenAlpha to each of the first chileCount children, starts each sprite at
	/// m_AlphaValue1 and sets the tween's range, duration and delay.
	/// </summary>
	private void AlphaAnimation(int chileCount)
	{
		for(int i = 0; i < chileCount; ++i)
		{
			UISprite ui = transform.GetChild(i).GetComponent<UISprite>();
			if(m_bAlphaAni)
			{
				ui.gameObject.AddComponent<TweenAlpha>();
			}
			ui.gameObject.GetComponent<UISprite>().alpha = m_AlphaValue1;
			ui.gameObject.GetComponent<TweenAlpha>().duration = m_AlphaDuration;
			ui.gameObject.GetComponent<TweenAlpha>().from = m_AlphaValue1;
			ui.gameObject.GetComponent<TweenAlpha>().to = m_AlphaValue2;
			ui.gameObject.GetComponent<TweenAlpha>().delay = m_DelayTime;
		}
	}	
	#endregion
}
