/*
 * Shows the chosen dress, shoes, bag and hat on a model and keeps a running total in a label.
 * Start finds five animated children for each category and then deactivates the object, so it must
 * be activated again before Update runs. Each Select method shows one item and plays the first
 * model clip, then moves mState to an odd state. Update runs the matching check in that state
 * until two seconds pass, then plays the second clip and moves on to the next even, idle state.
 */
using UnityEngine;

public class MiniGame4Model : MonoBehaviour {


    [HideInInspector]
    public Animation[] mDressAni = new Animation[5];
    [HideInInspector]
    public Animation[] mShoesAni = new Animation[5];
    [HideInInspector]
    public Animation[] mBagAni = new Animation[5];
    [HideInInspector]
    public Animation[] mHatAni = new Animation[5];

    [System.NonSerialized]
    public int mState = 0;

    private int mSelNum;
    /// <summary>
    /// Entry 0 plays when an item is selected and entry 1 plays after mAniTime seconds.
    /// </summary>
    public string[] mModelAniName = new string[2];
    private float mAniTime = 2.0f;
    private float mNowTime = 0f;

	public Transform mValueImageNum;


    private double mTotal;

    void Start()
    {
        for (int i = 1; i <= 5; i++)
        {
            // "{0:d2}" pads the number to two digits, so i = 3 looks up "Dress/MiniDress03"; item
            // arrays are indexed 0 to 4.
            mDressAni[i-1] = MethodExtension.FindChildGameObject(this.gameObject, string.Format("Dress/MiniDress{0:d2}", i)).GetComponent<Animation>();
            mShoesAni[i-1] = MethodExtension.FindChildGameObject(this.gameObject, string.Format("Shoes/MiniShoes{0:d2}", i)).GetComponent<Animation>();
            mBagAni[i-1] = MethodExtension.FindChildGameObject(this.gameObject, string.Format("Bag/MiniBag{0:d2}", i)).GetComponent<Animation>();
            mHatAni[i-1] = MethodExtension.FindChildGameObject(this.gameObject, string.Format("Hat/MiniHat{0:d2}", i)).GetComponent<Animation>();
        }

        this.gameObject.SetActive(false);
    }

    void Update()
    {
        switch (mState)
        {
            case 0:
                break;
            case 1:
                ProcessDressAniCheck();
                break;
            case 2:
                break;
            case 3:
                ProcessShoesAniCheck();
                break;
            case 4:
                break;
            case 5:
                ProcessBagAniCheck();
                break;
            case 6:
                break;
            case 7:
                ProcessHatAniCheck();
                break;
            case 8:
                break;
            default:
                break;
        }
    }

    public void StageStart()
    {
        // Resets the state, the selection and the total, and hides all twenty items; the timer is
        // not touched here.
        mState = 0;
        mSelNum = 0;

		mTotal = 0;
    
        for (int i = 0; i < 5; i++)
        {
            mDressAni[i].gameObject.SetActive(false);
            mShoesAni[i].gameObject.SetActive(false);
            mBagAni[i].gameObject.SetActive(false);
            mHatAni[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// nNum must be 0 to 4. The item is made active before its clip is played.
    /// </summary>
    public void SelectDress(int nNum)
    {
        mState = 1;
        mSelNum = nNum;
        mDressAni[mSelNum].gameObject.SetActive(true);
        mDressAni[mSelNum].Play(mModelAniName[0]);
        mDressAni[mSelNum].Play(mModelAniName[0], PlayMode.StopAll);
    }


    public void SelectShoes(int nNum)
    {
        mState = 3;
        mSelNum = nNum;
        mShoesAni[mSelNum].gameObject.SetActive(true);
        mShoesAni[mSelNum].Play(mModelAniName[0]);
        mShoesAni[mSelNum].Play(mModelAniName[0], PlayMode.StopAll);
    }

    public void SelectBag(int nNum)
    {
        mState = 5;
        mSelNum = nNum;
        mBagAni[mSelNum].gameObject.SetActive(true);
        mBagAni[mSelNum].Play(mModelAniName[0]);
        mBagAni[mSelNum].Play(mModelAniName[0], PlayMode.StopAll);
    }

    public void SelectHat(int nNum)
    {
        mState = 7;
        mSelNum = nNum;
        mHatAni[mSelNum].gameObject.SetActive(true);
        mHatAni[mSelNum].Play(mModelAniName[0]);
        mHatAni[mSelNum].Play(mModelAniName[0], PlayMode.StopAll);
    }

    /// <summary>
    /// Adds the frame time each call; once 2 s has built up it resets the timer, plays the second
    /// clip and moves from state 1 to 2, so Update stops calling it.
    /// </summary>
    private void ProcessDressAniCheck()
    {
        if (mNowTime >= mAniTime)
        {
            mState++;
            mNowTime = 0;
            mDressAni[mSelNum].Play(mModelAniName[1]);
            mDressAni[mSelNum].Play(mModelAniName[1], PlayMode.StopAll);
        }
        else
        {
            mNowTime += Time.deltaTime;
        }
    }

    private void ProcessShoesAniCheck()
    {
        if (mNowTime >= mAniTime)
        {
            mState++;
            mNowTime = 0;
            mShoesAni[mSelNum].Play(mModelAniName[1]);
            mShoesAni[mSelNum].Play(mModelAniName[1], PlayMode.StopAll);
        }
        else
        {
            mNowTime += Time.deltaTime;
        }
    }

    private void ProcessBagAniCheck()
    {
        if (mNowTime >= mAniTime)
        {
            mState++;
            mNowTime = 0;
            mBagAni[mSelNum].Play(mModelAniName[1]);
            mBagAni[mSelNum].Play(mModelAniName[1], PlayMode.StopAll);
        }
        else
        {
            mNowTime += Time.deltaTime;
        }
    }

    private void ProcessHatAniCheck()
    {
        if (mNowTime >= mAniTime)
        {
            mState++;
            mNowTime = 0;
            mHatAni[mSelNum].Play(mModelAniName[1]);
            mHatAni[mSelNum].Play(mModelAniName[1], PlayMode.StopAll);
        }
        else
        {
            mNowTime += Time.deltaTime;
        }
    }

	/// <summary>
	/// The label shows mTotal with default double formatting, so after adding 2.5 to 10 it reads
	/// "12.5".
	/// </summary>
	public void AddTotal(double nAdd)
	{
		mTotal = mTotal + nAdd;
	
		UILabel tValueNum = mValueImageNum.GetComponent<UILabel>();
		tValueNum.text = mTotal.ToString();
	}
}
