/*
 * Plays a bonus box reveal as a state machine stepped each frame by Update through mState. State 0
 * waits 0.5 seconds, turns on the light, then shakes the camera and shows the box button locked.
 * State 1 waits for the button animation, stops the shake and unlocks the button, and state 2
 * idles until BoxClick. State 3 waits for both box animations, then shows the value and effect.
 * State 4 holds for 3 seconds before GetAniComplete reports true. MiniBonusBoxInit must be called
 * first to reset the state and set the value.
 */
using UnityEngine;

public class MiniBonusBox : MonoBehaviour 
{
	public Transform mLabelPos;
	public GameObject mBoxButton;
	public GameObject mResultEffect;
	public GameObject mLight;
	public GameObject mLightSprite1;
	public GameObject mLightSprite2;
	public Animation mBoxAni1;
	public Animation mBoxAni2;
	public GameObject mResultSprite;
	public AudioSource mBoxIn;
	public AudioSource mBoxOpen;

	double mValue;
	bool mAniComplete;
	int mState;
	float mNowTime;
	bool mFirst;

	UIAnchor mShakeAnchor;
	// Use this for initialization
	void Start () 
	{
		// This needs a scene object named "Anchor" with a UIAnchor; ProcessLight and
		// ProcessButtonScale also expect a ShakeCamera on it.
		GameObject anchorGo = GameObject.Find("Anchor");
		mShakeAnchor = anchorGo.GetComponent<UIAnchor> ();
	}
	
	// Update is called once per frame
	void Update () 
	{

		switch (mState) 
		{
		case 0:
			ProcessLight();
			break;
		case 1:
			ProcessButtonScale();
			break;
		case 2:
			break;
		case 3:
			ProcessButtonAni();
			break;
		case 4:
			ProcessValueAni();
			break;
		case 5:
			break;

		}
	}

	public void SetBonusBoxPosition()
	{
		Vector3 pos = transform.localPosition;
		
		pos.z = -40f;
		pos.y = -100f;
		transform.localPosition = pos;
	}

	public void MiniBonusBoxInit(double nValue)
	{
		mLabelPos.gameObject.SetActive(false);
		mBoxButton.SetActive (false);
		mResultSprite.SetActive (false);
		mLight.SetActive(false);
		mLightSprite2.SetActive(false);
		mResultEffect.SetActive (false);
		// Clearing the particles makes a reused box start without leftover particles from its last
		// reveal.
		ParticleSystem[] Ps = mResultEffect.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem P in Ps) 
		{
			P.Clear ();
		}
		mValue = nValue;
		mAniComplete = false;
		// Setting the state to 0 with the timer at 0 restarts the sequence from the light delay.
		mState = 0;
		mNowTime= 0f;
		mFirst = false;
	}
	void BoxClick()
	{
		mBoxAni1.Play ();
		mBoxAni2.Play ();
		// This jumps straight to state 3; the button is only clickable from state 2 onward because
		// ProcessButtonScale unlocks it.
		mState = 3;
	}
	void ProcessButtonAni()
	{
		if (!mBoxAni1.isPlaying && !mBoxAni2.isPlaying) 
		{
			mLabelPos.gameObject.SetActive (true);
			mLabelPos.GetComponent<UILabel> ().text = mValue.ToString ();
			mLabelPos.GetComponent<Animation> ().Play ();
			mBoxButton.SetActive (false);
			mResultSprite.SetActive (true);
			mResultEffect.SetActive (true);
			mState = 4;
		}
	}
	void ProcessValueAni()
	{
		// The value stays on screen for 3 seconds of frame time before completion is reported.
		if (mNowTime >= 3f)
		{
			mAniComplete = true;
			mState = 5;
		} 
		else 
		{
			mNowTime += Time.deltaTime;
		}
	}
	void ProcessLight()
	{
		if (mNowTime >= 0.5f) 
		{
			// On the frame the 0.5 second mark is reached, only the light turns on and no time is
			// added. Later frames add time until 0.6, so the shake starts about 0.1 seconds plus
			// one frame after the light.
			if (!mFirst) 
			{
				mLight.SetActive (true);
				mFirst = true;
			}
			else 
			{
				mNowTime += Time.deltaTime;
				if (mNowTime >= 0.6f) {
					mShakeAnchor.GetComponent<ShakeCamera> ().SetShakeCamera (true);
					mBoxButton.SetActive (true);
					mBoxButton.GetComponent<UIButton>().isEnabled = false;
					mLightSprite2.SetActive (true);
					// The timer is reset so that the 3-second count in state 4 starts from zero.
					mNowTime = 0f;
					mState = 1;
				}
			}
		} 
		else 
		{
			mNowTime += Time.deltaTime;
		}
	}

	void ProcessButtonScale()
	{
		if (!mBoxButton.GetComponent<Animation> ().isPlaying) 
		{
			mShakeAnchor.GetComponent<ShakeCamera> ().SetShakeCamera (false);
			// The button is only unlocked after its intro animation ends, so a click cannot start
			// the open animation during the intro.
			mBoxButton.GetComponent<UIButton>().isEnabled = true;
			mNowTime = 0f;
			mState = 2;
		}
	}
	
	public bool GetAniComplete()
	{
		return mAniComplete;
	}
}
