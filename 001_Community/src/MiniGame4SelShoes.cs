/*
 * Runs one pick-a-shoe stage as a timed state machine stepped in FixedUpdate. StageStart hides the
 * labels and locks the five buttons, states 1 and 2 play an intro sign and wait for its
 * animations, and state 3 waits for a pick. Each SelectShoesBtn handler stores an index and shows
 * mValue[0] on that shoe. States 4, 5 and 7 then reveal the other four values and wait out timers
 * until state 6, which MiniGamePage4 polls to move on. mValue and mHit are filled from outside
 * before the stage starts.
 */
using UnityEngine;

public class MiniGame4SelShoes : MonoBehaviour
{
	public UISprite[] mShoesImage = new UISprite[5];
	public Transform[] mLabelPos = new Transform[5] ;
	public Transform[] mAnotherLabelPos = new Transform[5] ;
	public Transform mModel;

	public UIButton mShoesBtn1;
	public UIButton mShoesBtn2;
	public UIButton mShoesBtn3;
	public UIButton mShoesBtn4;
	public UIButton mShoesBtn5;

	public AudioSource mBtnSound;

	public Transform mSignPost;
	public UISprite mColor;
	public UISprite mMiniCheck;
	public UISprite mMiniSelect;
	public UISprite mPopBase;


	/// <summary>
	/// Slot 0 is the value shown on whichever shoe is picked and added to the model total. Slots 1
	/// to 4 go to the four unpicked shoes in index order.
	/// </summary>
	[System.NonSerialized]
	public double[] mValue = new double[5] ;

	[System.NonSerialized]
	public int mState;

	private int mSelIndex;

	private float mAniTime = 2.0f;
	private float mNowTime;


	[System.NonSerialized]
	public bool mHit;

	
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
			// mNowTime adds Time.deltaTime inside FixedUpdate, where Unity returns the fixed step
			// length, so each wait counts fixed-step time.
			switch(mState) {
		case 0:
				break;
		case 1:
			if(mNowTime >= 0.2f){
				mSignPost.gameObject.SetActive(true);
				mState = 2;
				// Both alpha animations start once, on the step that leaves state 1.
				ColorAlphaChange ColorChange = mColor.GetComponent<ColorAlphaChange>();
				ColorChange.AniPlay();
				ColorChange = mMiniSelect.GetComponent<ColorAlphaChange>();
				ColorChange.AniPlay();
				mNowTime = 0.0f;
			}else{
				mNowTime += Time.deltaTime;
			}
				break;
		case 2:
			// State 2 holds until no Animation under the sign post is playing. Only then are the
			// buttons enabled, so a pick can't arrive during the intro.
			if(mSignPost.gameObject.activeSelf){
				bool bFlag = false;
		        Animation[] signAnimation = mSignPost.GetComponentsInChildren<Animation>();
		        
		        foreach(Animation ani in signAnimation)
		        {
		            if(ani.isPlaying==true)
		            {
						bFlag = true;
		                break;
		            } 
		        }

				if(bFlag == false){
					mSignPost.gameObject.SetActive(false);
					mNowTime = 0.0f;
					mState = 3;
					mShoesBtn1.isEnabled = true;
					mShoesBtn2.isEnabled = true;
					mShoesBtn3.isEnabled = true;
					mShoesBtn4.isEnabled = true;
					mShoesBtn5.isEnabled = true;
				}
			}
				break;
		case 3:
				break;
		case 4:
				// Uses a literal 2 seconds rather than mAniTime, giving the picked label's
				// animation time before the others appear.
				if(2.0f <= mNowTime){
					mNowTime = 0.0f;
					mState = 5;
					mShoesImage[mSelIndex].gameObject.SetActive(false);
					MiniGame4Model Scoreboard = mModel.GetComponent<MiniGame4Model>();
					Scoreboard.SelectShoes(mSelIndex);

					int nCount = 0;
					// nCount is raised before use, so the picked index doesn't take a value. With
					// mSelIndex 2, shoes 0, 1, 3 and 4 show mValue[1] to mValue[4].
					for(int nLoop = 0; nLoop < 5 ; nLoop++ ){
						if(nLoop != mSelIndex){
							UILabel mLabel = mAnotherLabelPos[nLoop].GetComponent<UILabel>();
							mAnotherLabelPos[nLoop].gameObject.SetActive(true);
							nCount++;
							mLabel.text = mValue[nCount].ToString();
							Animation ani = mAnotherLabelPos[nLoop].GetComponent<Animation>();
							ani.Play();
						}
					}

				}else{
					mNowTime += Time.deltaTime;
				}
				break;
		case 5:
				// States 5 and 7 each wait mAniTime (2 seconds by default) in turn. The stage
				// therefore reaches 6 about four seconds after the reveal.
				if(mAniTime <= mNowTime){
					mNowTime = 0.0f;
					mState = 7;
				}else{
					mNowTime += Time.deltaTime;
				}
			break;
		case 6:
				break;
		case 7:
				if(mAniTime <= mNowTime){
					mNowTime = 0.0f;
					mState = 6;
				}else{
					mNowTime += Time.deltaTime;
			}
			break;

		}
	}

	public void StageClear()
	{
		mState = 0;
	}

	public void StageStart()
	{
		mSignPost.gameObject.SetActive(false);
		mNowTime = 0.0f;
		mState = 1;
		// -1 marks that no shoe has been picked; the field is only read after a button sets it to
		// 0 to 4.
		mSelIndex = -1;
		mShoesBtn1.isEnabled = false;
		mShoesBtn2.isEnabled = false;
		mShoesBtn3.isEnabled = false;
		mShoesBtn4.isEnabled = false;
		mShoesBtn5.isEnabled = false;

		for(int nLoop = 0; nLoop < 5 ; nLoop++ ){
			UILabel mLabel = mLabelPos[nLoop].GetComponent<UILabel>();
			mLabelPos[nLoop].gameObject.SetActive(false);
			mLabel = mAnotherLabelPos[nLoop].GetComponent<UILabel>();
			mAnotherLabelPos[nLoop].gameObject.SetActive(false);
			mShoesImage[nLoop].gameObject.SetActive(true);
		}


	}

	/// <summary>
	/// Runs right after a button sets mState to 4 and mSelIndex. Resetting the timer makes state
	/// 4's two-second wait start from the pick. Disabling every button keeps a second pick from
	/// adding mValue[0] to the model again.
	/// </summary>
	void SelShoesBtnProcess()
	{
		mNowTime = 0.0f;
		UILabel mLabel = mLabelPos[mSelIndex].GetComponent<UILabel>();
		mLabelPos[mSelIndex].gameObject.SetActive(true);
		mLabel.text = mValue[0].ToString();
		Animation ani = mLabelPos[mSelIndex].GetComponent<Animation>();
		ani.Play();


		mShoesBtn1.isEnabled = false;
		mShoesBtn2.isEnabled = false;
		mShoesBtn3.isEnabled = false;
		mShoesBtn4.isEnabled = false;
		mShoesBtn5.isEnabled = false;

		// Model전송
		MiniGame4Model Scoreboard = mModel.GetComponent<MiniGame4Model>();
		Scoreboard.AddTotal(mValue[0]);

	}
	/// <summary>
	/// The five handlers differ only in the index they store before SelShoesBtnProcess.
	/// </summary>
	public void SelectShoesBtn01()
	{
		// sound
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = 4;
		mSelIndex = 0;
		SelShoesBtnProcess();
	}


	public void SelectShoesBtn02()
	{
		// sound
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = 4;
		mSelIndex = 1;
		SelShoesBtnProcess();
	}
	
	public void SelectShoesBtn03()
	{
		// sound
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = 4;
		mSelIndex = 2;
		SelShoesBtnProcess();
	}
	
	public void SelectShoesBtn04()
	{
		// sound
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = 4;
		mSelIndex = 3;
		SelShoesBtnProcess();
	}
	
	public void SelectShoesBtn05()
	{
		// sound
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = 4;
		mSelIndex = 4;
		SelShoesBtnProcess();
	}

}
