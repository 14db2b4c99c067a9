/*
 * Drives the slot machine's audio: the reel-spin sound for normal and free spins, reel-stop
 * effects, win and jackpot celebrations, and per-icon win sounds, most of them gated on UserInfo's
 * sound setting. Start picks mCurrentSpinSound from mSlotPlayType. PlaySpinGame starts or fades
 * that sound each spin and records mSoundKind, which later calls use to pick between the
 * mSlotPlayType rules (0) and the mFreespinType rules (1). PlayStopSpin counts reel stops and, on
 * reel index 4, arms a delayed fade-out; Update then waits DelayUpdateTime and steps the volume by
 * 0.01 per frame. Win sounds duck the spin sound with SetLoopSoundVolume(LoopWindsoundVolume) and
 * restore it with SetLoopSoundVolume(1).
 */
using UnityEngine;

public class AudioSpin : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened component and stays null until one
	/// has awoken.
	/// </summary>
	public static AudioSpin Instance = null;
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Inspector choice for normal spins: one restartable source, a source that keeps running
	/// between spins, or a rotating list of sources.
	/// </summary>
	public enum eSlotPlaySound
	{
		eNormalSound = 0,
		eLoopSound = 1,	
		ePatternSound = 2,			
	};
	/// <summary>
	/// Inspector choice for free spins; the turn-wild value is treated like the loop value when
	/// ducking and fading.
	/// </summary>
	public enum eSlotFreeSpinSound
	{
		eNormalFreeSpinSound = 0,
		eLoopFreeSpinSound = 1,
		ePatternFreeSpinSound = 2,
		ePatternTrunWildFreeSpinSound = 3,					
	};

	public AudioSource mSlotBGSound;
	/// <summary>
	/// Must be true, together with the user's sound setting, for PlaySlotLoadingSound to play
	/// anything.
	/// </summary>
	public bool bSlotBGSound;
	public AudioSource mSuperWinSound;
	public AudioSource mMegaWinSound;
	public AudioSource mUltimateWinSound;
	public AudioSource mUltimateWinCountingSound;
	public AudioSource mUltimateWinEndSound;

	public eSlotPlaySound mSlotPlayType;
	public AudioSource mNormalSpin;
	/// <summary>
	/// Start overwrites this with mNormalSpin, so loop mode plays the same source as normal mode.
	/// </summary>
	public AudioSource mLoopSpin;

    public eSlotFreeSpinSound mFreespinType;
	public AudioSource mNormalFreespin;
	public AudioSource mLoopFreespin;

	/// <summary>
	/// Written only when PlaySpinGame is called with bPlay true; Update's fades, the win sounds and
	/// SetLoopSoundVolume all branch on it.
	/// </summary>
	private int mSoundKind;

	/// <summary>
	/// Ring of sources; PlayRotParticleBSound advances through them and wraps to 0 at the end of
	/// the array or at the first null entry.
	/// </summary>
	public AudioSource[] mRotParticleBSound = new AudioSource[5];

	public AudioSource[] mPatternSpin = new AudioSource[5];

	public AudioSource[] mPatternFreespin = new AudioSource[5];

	/// <summary>
	/// One slot per reel, filled by PlayStopSpin before each use, so nIndex passed there must be 0
	/// to 4.
	/// </summary>
	private AudioSource[] mStopSpin = new AudioSource[5];

	public AudioSource[] mStopSpinList = new AudioSource[5];

	public AudioSource[] mFrameStopSpinList = new AudioSource[5];

	public AudioSource mBonusSound;

	public AudioSource mScatterSound;

	public AudioSource mWinMoneySound;

	public AudioSource mFreeSpinWinSound;

	public AudioSource mBtnClickSound;

	public AudioSource mGetCoinSound;

	public AudioSource mGreatWinnerSound;

	public AudioSource mNiceSound;

	public AudioSource mWinnerSound;

	/// <summary>
	/// Parent object; AllIconSoundStop stops every active AudioSource beneath it.
	/// </summary>
	public GameObject mIconEffectSound;
	public AudioSource mNormalIconSound;
    public AudioSource mNormalIconSound7;
    public AudioSource mNormalIconSound8;
    public AudioSource mNormalIconSound9;
    public AudioSource mNormalIconSound10;
	public AudioSource mWildIconSound;
	public AudioSource mJackpotIconSound;
	public AudioSource mExtraIconSound;
	public AudioSource mExtraFrameIconSound;

	public AudioSource mFreeSpinMultiplierSound;

	public AudioClip[] mTurnWildSound = new AudioClip[4];

	/// <summary>
	/// Ring indices start at -1 so that the first increment selects element 0.
	/// </summary>
	private int mSlotPlayIndex = -1;
	private int mFreeSpinIndex = -1;
	private int mRotParticleBIndex = -1;

	private int mReelStopIndex = -1;
	public AudioSource mCurrentSpinSound;
	/// <summary>
	/// Counts PlayStopSpin calls; it is reset only when it reaches mStopSpin.Length (5) while
	/// bSetLoopSpin is false.
	/// </summary>
	private int m_ReelStopCount = 0;

	/// <summary>
	/// Seconds Update waits after a fade-out is armed before it starts lowering the volume; Start
	/// sets it to 0 for normal and pattern modes.
	/// </summary>
	public float DelayUpdateTime =3.0f;
	/// <summary>
	/// Floor that fade-outs stop at unless bAutoOff is set, in which case they go down to 0.
	/// </summary>
	public float MinSoundVolume = 0.5f;
	/// <summary>
	/// Volume the running spin sound is ducked to while win, icon and particle sounds play.
	/// </summary>
	public float LoopWindsoundVolume = 0.3f;

	/// <summary>
	/// Time.time when the delay check runs; it is compared against lastTime, the moment the
	/// fade-out was armed.
	/// </summary>
	private float sysTime;
	private float lastTime;
	/// <summary>
	/// Stepping phase: while true, Update moves the volume 0.01 per frame in the direction given by
	/// bFadein.
	/// </summary>
	private bool bVolumeUpdate = false;
	/// <summary>
	/// Waiting phase: while true, Update counts DelayUpdateTime and then switches to stepping with
	/// bFadein cleared.
	/// </summary>
	private bool bVolumeFadeOutUpdate = false;
	private bool bFadein = false;
	private bool bAutoOff = false;
	/// <summary>
	/// Once true, PlayStopSpin no longer stops the spin sound after five reel stops; nothing in
	/// this class sets it back to false.
	/// </summary>
	private bool bSetLoopSpin = false;
	/// <summary>
	/// Cleared only by the turn-wild free-spin branch of PlaySpinGame and set again by
	/// ResetLoopFreeSpin.
	/// </summary>
	private bool bSetLoopFreeSpin = true;

	/// <summary>
	/// Mirrors of the spin sound's state, refreshed every frame by Update.
	/// </summary>
	public bool bIsplaying = false;
	public float fSoundVolume = 0.0f;

	/// <summary>
	/// Stage reel loop handed to SoundManager's BGM calls, both from Update and from PlaySpinGame.
	/// </summary>
	public AudioSource aStageReelSound;

	/// <summary>
	/// Makes Update call StartBGM only once while rolling; it is cleared only in the muted-music
	/// branch, so unmuting lets the next rolling frame start the loop again.
	/// </summary>
	private bool PlayOnce = false;

	/// <summary>
	/// False until the stage loop has been started once; after that PlaySpinGame unpauses it
	/// instead of starting it again.
	/// </summary>
	private bool bStageLoop = false;

	void Start ()
	{
		mLoopSpin = mNormalSpin;

		// Exactly one branch matches for the three declared enum values, so mCurrentSpinSound is
		// set before Update first runs.
		if(mSlotPlayType == eSlotPlaySound.eNormalSound)
		{
			mCurrentSpinSound = mNormalSpin;
			// A zero delay makes a fade-out start stepping on the frame after it is armed.
			DelayUpdateTime = 0;
		}
		else if(mSlotPlayType == eSlotPlaySound.eLoopSound)
		{
			mCurrentSpinSound = mLoopSpin;
		}
		else if(mSlotPlayType == eSlotPlaySound.ePatternSound)
		{
			mCurrentSpinSound = mPatternSpin[0];
			DelayUpdateTime = 0;
		}

		BriredorDebug.Log("AudioSpin >> " + mCurrentSpinSound);
	}

	void Update()
	{
		// Dereferenced every frame, so mCurrentSpinSound must be non-null once Start has run.
		bIsplaying = mCurrentSpinSound.isPlaying;
		fSoundVolume = mCurrentSpinSound.volume;

        {
                // Stages 1, 2, 9 and 10 are skipped here; PlaySpinGame plays one-shot reel sounds
                // for them instead of the stage loop.
                if(SoundManager.Instance.mutedMusic )
                {
                    if(SlotGameManager.Instance.mNowStageNum != 1 && 
                        SlotGameManager.Instance.mNowStageNum != 2&& 
                        SlotGameManager.Instance.mNowStageNum != 9&& 
                        SlotGameManager.Instance.mNowStageNum != 10)
                    {
                        {
                            PlayOnce = false;
                            SoundManager.PauseBGM(aStageReelSound);
                            
                        }
                    }
                }
                else
                {

                    if(SlotGameManager.Instance.mNowStageNum != 1 && 
                        SlotGameManager.Instance.mNowStageNum != 2&& 
                        SlotGameManager.Instance.mNowStageNum != 9&& 
                        SlotGameManager.Instance.mNowStageNum != 10)
                    {
                        // While rolling, the stage loop starts once, with a last argument of 1.1
                        // instead of 1 during free spins.
                        if(SlotGameManager.Instance.mGameState == SlotGameManager.GameState.rolling )
                        {
                            if(!PlayOnce)
                            {
                                PlayOnce = true;
                                if(!SlotGameManager.Instance.bIsInFreeSpin)
                                {
                                    SoundManager.StartBGM(aStageReelSound, true, 1 , 1f);
                                }
                                else
                                {
                                    SoundManager.StartBGM(aStageReelSound, true, 1 , 1.1f);
                                }
                            }
                        }
                    }
                }
        }

		// Example: with DelayUpdateTime 3 and a fade armed at Time.time 10.0, stepping begins on
		// the first frame after 13.0.
		if(bVolumeFadeOutUpdate)
		{
			sysTime = Time.time;

			if(sysTime - lastTime > DelayUpdateTime)
			{
				bVolumeFadeOutUpdate = false;
				bFadein = false;
				bVolumeUpdate = true;
			}
		}

		// Steps are per frame, not per second, so fade length depends on frame rate: 1.0 down to
		// 0.5 takes about 50 frames.
		if(bVolumeUpdate)
		{
			if(bFadein)
			{
				// Fade-in stops once volume reaches 1; only mSoundKind 0 and 1 ever clear
				// bVolumeUpdate in this branch.
				if(mSoundKind == 0 && mCurrentSpinSound.volume < 1)
				{
					mCurrentSpinSound.volume += 0.01f;
				}
				else if(mSoundKind == 0)
				{
					bVolumeUpdate = false;
				}
				
				if(mSoundKind == 1 && mCurrentSpinSound.volume < 1)
				{
					mCurrentSpinSound.volume += 0.01f;
				}
				else if(mSoundKind == 1)
				{
					bVolumeUpdate = false;
				}
			}
			else
			{
				// Both branches apply the same rule: stop at MinSoundVolume, or at 0 when bAutoOff
				// is set.
				if(mSoundKind == 0)
				{
					if(!bAutoOff && mCurrentSpinSound.volume > MinSoundVolume)
					{
						mCurrentSpinSound.volume -= 0.01f;
					}
					else if(bAutoOff && mCurrentSpinSound.volume > 0f)
					{
						mCurrentSpinSound.volume -= 0.01f;
					}
					else
					{
						bVolumeUpdate = false;
					}
				}
				else
				{
					if(!bAutoOff && mCurrentSpinSound.volume > MinSoundVolume)
					{
						mCurrentSpinSound.volume -= 0.01f;
					}
					else if(bAutoOff && mCurrentSpinSound.volume > 0)
					{
						mCurrentSpinSound.volume -= 0.01f;
					}
					else
					{
						bVolumeUpdate = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The next pattern free spin increments this first, so passing n makes element n+1 play next,
	/// or element 0 after wrapping.
	/// </summary>
	public void SetFreeSpinType(int nType)
	{
		mFreeSpinIndex = nType;
	}
	
	/// <summary>
	/// Sets volume to 0 on every active AudioSource under this object without stopping playback;
	/// AllSoundVolume sets it back.
	/// </summary>
	public void AllSoundStop()
	{
		AudioSource[] aAudio = this.GetComponentsInChildren<AudioSource>();
		
		foreach(AudioSource aSource in aAudio)
		{
			aSource.volume = 0;
		}
	}
	
	public void AllSoundVolume(float fValue)
	{
		AudioSource[] aAudio = this.GetComponentsInChildren<AudioSource>();
		
		foreach(AudioSource aSource in aAudio)
		{
			aSource.volume = fValue;
		}
	}

	public void PlaySlotLoadingSound()
	{
		// Skipped when the user's sound is off or bSlotBGSound is false; a missing source is
		// ignored.
		if(!UserInfo.Instance.GetSoundOn() || !bSlotBGSound)
			return;

		if(mSlotBGSound != null)
		{
			mSlotBGSound.Play();
		}
	}

	public void StopSlotLoadingSound()
	{
		mSlotBGSound.Stop();
	}

	public void PlayBtnClickSoound()
	{
		if(!UserInfo.Instance.GetSoundOn())
			return;

		mBtnClickSound.Play();
	}

	public void PlayMegaWinCountingSound(bool bPlay)
    {
        // With sound off the counting loop is stopped whatever bPlay says.
        if(!UserInfo.Instance.GetSoundOn())
        {
			mUltimateWinCountingSound.Stop();
            return;
		}
		
		if(bPlay)
		{
			mUltimateWinCountingSound.Play();
		}
		else
		{
			mUltimateWinCountingSound.Stop();	
		}
	}

	/// <summary>
	/// Starting plays the "Super" capped effect through SoundManager plus the counting loop;
	/// stopping stops mSuperWinSound and the counting loop and restores the spin volume.
	/// </summary>
	public void PlayBigWinSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mSuperWinSound.Stop();
			return;
		}
		
		if(bPlay)
		{
            // Ducks the spin sound first so the celebration can be heard over it.
            SetLoopSoundVolume(LoopWindsoundVolume);
            SoundManager.PlayCappedSFX("Slot_Cong_Super_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());

			mUltimateWinCountingSound.Play();			
		}
		else
		{
            SetLoopSoundVolume(1);
			mSuperWinSound.Stop();	
			mUltimateWinCountingSound.Stop();					
		}
	}

	/// <summary>
	/// Same pattern as PlayBigWinSound, but with the "Mega" effect and mMegaWinSound.
	/// </summary>
	public void PlaySuperWinSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mMegaWinSound.Stop();
			return;
		}
		
		if(bPlay)
		{
            SetLoopSoundVolume(LoopWindsoundVolume);
            SoundManager.PlayCappedSFX("Slot_Cong_Mega_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());
			mUltimateWinCountingSound.Play();			
		}
		else
		{
            SetLoopSoundVolume(1);
			mMegaWinSound.Stop();	
			mUltimateWinCountingSound.Stop();					
		}
	}

	/// <summary>
	/// Same pattern with the "Ultimate" effect; with sound off it stops both the ultimate and
	/// counting sources.
	/// </summary>
	public void PlayMegaWinSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mUltimateWinSound.Stop();
			mUltimateWinCountingSound.Stop();			
			return;
		}
		
		if(bPlay)
		{
            SetLoopSoundVolume(LoopWindsoundVolume);
            SoundManager.PlayCappedSFX("Slot_Cong_Ultimate_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());
			mUltimateWinCountingSound.Play();			
		}
		else
		{
            SetLoopSoundVolume(1);
			mUltimateWinSound.Stop();	
			mUltimateWinCountingSound.Stop();					
		}
	}
	
	public void PlayMegaWinEndSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mUltimateWinEndSound.Stop();
			return;
		}
		
		// Loop and turn-wild modes keep the spin sound running between spins, so it is stopped
		// here before the ending sound plays.
		if(bPlay)
		{
			if(mSlotPlayType == eSlotPlaySound.eLoopSound
			|| mFreespinType == eSlotFreeSpinSound.eLoopFreeSpinSound
			|| mFreespinType == eSlotFreeSpinSound.ePatternTrunWildFreeSpinSound)
			{
				mCurrentSpinSound.Stop();
			}

			mUltimateWinEndSound.Play();
		}
		else
		{
			mUltimateWinEndSound.Stop();					
		}
	}

	/// <summary>
	/// No sound-setting check is made here. Starting runs a vibration pattern and the grand effect;
	/// stopping ends the vibration, restores the spin volume and stops the "Grand" sound through
	/// Slot_SoundController.
	/// </summary>
	public void PlayGrandJackpotSound(bool bPlay)
	{
		if(bPlay)
		{
            long[] pattern_4 = { 0, 200, 227, 200, 227 };
            EltenexVibrateManager.vibrate_start(pattern_4, 0);
			SoundManager.PlayCappedSFX("Slot_Cong_JAckpot_Grand_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());			
		}
		else
		{	
            EltenexVibrateManager.vibrate_stop();
            SetLoopSoundVolume(1);
			Slot_SoundController.Instance.Stop("Grand");				
		}
	}	

	/// <summary>
	/// Same as PlayGrandJackpotSound, but for the "Major" sound.
	/// </summary>
	public void PlayMajorJackpotSound(bool bPlay)
	{
		if(bPlay)
		{
            long[] pattern_4 = { 0, 200, 227, 200, 227 };
            EltenexVibrateManager.vibrate_start(pattern_4, 0);
			SoundManager.PlayCappedSFX("Slot_Cong_JAckpot_Major_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());			
		}
		else
		{	
            EltenexVibrateManager.vibrate_stop();
            SetLoopSoundVolume(1);
			Slot_SoundController.Instance.Stop("Major");
		}
	}	

	/// <summary>
	/// bSelf true skips ducking and restoring the spin volume. Each play advances the ring; for
	/// example, with entries 0 to 2 assigned and index 2, the next index 3 is null, so it wraps to
	/// 0.
	/// </summary>
	public void PlayRotParticleBSound(bool bPlay, bool bSelf)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			// A negative index means nothing has been played yet, so there is nothing to stop.
			if(mRotParticleBIndex < 0)
				return;

			if(mRotParticleBIndex >= mRotParticleBSound.Length ||
				mRotParticleBSound[mRotParticleBIndex] == null)
			{
				mRotParticleBIndex = 0;
			}
			
			mRotParticleBSound[mRotParticleBIndex].Stop();
			return;
		}
		
		if(bPlay)
		{
            if(!bSelf)
            {
                SetLoopSoundVolume(LoopWindsoundVolume);
            }
			mRotParticleBIndex++;
			
			if(mRotParticleBIndex >= mRotParticleBSound.Length ||
				mRotParticleBSound[mRotParticleBIndex] == null)
			{
				mRotParticleBIndex = 0;
			}
			
			mRotParticleBSound[mRotParticleBIndex].Play();		
		}
		else
		{
            if(!bSelf)
            {
                SetLoopSoundVolume(1);
            }
			if(mRotParticleBIndex < 0)
				return;

			if(mRotParticleBIndex >= mRotParticleBSound.Length ||
				mRotParticleBSound[mRotParticleBIndex] == null)
			{
				mRotParticleBIndex = 0;
			}
			
			mRotParticleBSound[mRotParticleBIndex].Stop();
		}
	}

	/// <summary>
	/// Returns the ring's current entry, wrapping to 0 when the index is out of range or the slot
	/// is null; call it after PlayRotParticleBSound has played once, since the index starts at -1.
	/// </summary>
	public AudioSource GetRotParticleBSound()
	{ 
		if(mRotParticleBIndex >= mRotParticleBSound.Length ||
			mRotParticleBSound[mRotParticleBIndex] == null)
		{
			mRotParticleBIndex = 0;
		}
		
		return mRotParticleBSound[mRotParticleBIndex];		
	}	
	
	public void PlayWinMoneySound(bool bPlay, int nFreeSpinCnt = 0)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mWinMoneySound.Stop();
			return;
		}
		
		if(bPlay)
		{
			// Normal spins: a loop-mode spin sound keeps running but is ducked, while other modes
			// stop it.
			if(mSoundKind == 0)
			{
				mWinMoneySound.Play();
                if(mSlotPlayType == eSlotPlaySound.eLoopSound)
                {
                    SetLoopSoundVolume(LoopWindsoundVolume);
                }
                else
                {
                    mCurrentSpinSound.Stop();
                }
			}
			else
			{
				// Free spins prefer mFreeSpinWinSound and fall back to mWinMoneySound; the loop
				// free-spin type leaves the spin sound untouched.
				if(mFreeSpinWinSound != null)
				{
					mFreeSpinWinSound.Play();
				}
				else
				{
					mWinMoneySound.Play();
				}
				
				if(mFreespinType == eSlotFreeSpinSound.eLoopFreeSpinSound)
				{					}
				else if(mFreespinType == eSlotFreeSpinSound.ePatternTrunWildFreeSpinSound)
				{
                    SetLoopSoundVolume(LoopWindsoundVolume);
				}
				else
				{
                    mCurrentSpinSound.Stop();
				}
			}
		}
		else
		{
			mWinMoneySound.Stop();
            // Only when nFreeSpinCnt is 0 are normal and pattern spin sounds stopped along with
            // the win sound.
            if(nFreeSpinCnt == 0)
            {
                if(mSlotPlayType == eSlotPlaySound.eNormalSound
                    || mSlotPlayType == eSlotPlaySound.ePatternSound)
                {
                    mCurrentSpinSound.Stop();
                }
            }
		}
	}

	/// <summary>
	/// Plays both the local source and the capped effect for the bonus icon.
	/// </summary>
	public void PlayBonusSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mBonusSound.Stop();
			return;
		}
		
		if(bPlay)
		{
			mBonusSound.Play();	
			SoundManager.PlayCappedSFX("Slot_Win_Bounus_Icon_Sound", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
		else
		{
			mBonusSound.Stop();				
		}
	}

	/// <summary>
	/// Plays both the local source and the capped effect for the scatter icon.
	/// </summary>
	public void PlayScatterSound(bool bPlay)
	{
		if(!UserInfo.Instance.GetSoundOn())
		{
			mScatterSound.Stop();
			return;
		}
		
		if(bPlay)
		{
			mScatterSound.Play();			
			SoundManager.PlayCappedSFX("Slot_Win_Scatter_Icon_Sound", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
		else
		{
			mScatterSound.Stop();				
		}
	}

	/// <summary>
	/// Called once per stopping reel with nIndex 0 to 4. The counters advance before the
	/// sound-setting check, so muted calls still count toward the five-stop reset and the rotation.
	/// </summary>
	public void PlayStopSpin(bool bPlay, int nIndex,bool bSelfFrameEffect = false)
	{
		// Example: with bSetLoopSpin false, the fifth call stops the spin sound and resets the
		// count to 0.
		m_ReelStopCount++;
		if(!bSetLoopSpin && m_ReelStopCount == mStopSpin.Length)
		{
			mCurrentSpinSound.Stop();
			m_ReelStopCount = 0;
		}


		// Rotates through mStopSpinList on every call and wraps to 0 at the first null or at the
		// end of the list.
		mReelStopIndex++;
		if(mReelStopIndex >= mStopSpinList.Length
			|| mStopSpinList[mReelStopIndex] == null)
		{
			mReelStopIndex = 0;
		}

		// Frame-effect stops use the reel's own source; others take the next rotating one.
		if(bSelfFrameEffect)
		{
			mStopSpin[nIndex] = mFrameStopSpinList[nIndex];
		}
		else
		{
			mStopSpin[nIndex] = mStopSpinList[mReelStopIndex];
		}

		
		// With sound off the chosen source is stopped and the reel-4 fade arming below is skipped.
		if(!UserInfo.Instance.GetSoundOn()){
			mStopSpin[nIndex].Stop();
			return;
		}
		
		if(bPlay)
		{
			long[] pattern = { 0, 200};
			EltenexVibrateManager.vibrate_start(pattern,-1);
			// Stage 11 uses one shared stop sound; other stages pick by reel, so nIndex 2 plays
			// "Slot_Reel_Stop_Sound_3".
			if(!bSelfFrameEffect){
                if(SlotGameManager.Instance.mNowStageNum != 11)
                    SoundManager.PlayCappedSFX("Slot_Reel_Stop_Sound_"+(nIndex+1).ToString(), "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                else if(SlotGameManager.Instance.mNowStageNum == 11)
                {
                    SoundManager.PlayCappedSFX("Slot_Reel_Stop_Sound_s11", "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                }
			}
			else{
				SoundManager.PlayCappedSFX("Slot_Bonus_Icon_Reel_Stop_Sound_"+(nIndex+1).ToString(), "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
			}
		}
		else
		{
			EltenexVibrateManager.vibrate_stop();
			mStopSpin[nIndex].Stop();
		}

		// Reel index 4 arms the delayed fade-out: in normal loop mode it fades to 0 (bAutoOff),
		// and in turn-wild free spins it uses the current bAutoOff, which PlaySpinGame has
		// cleared, so it stops at MinSoundVolume.
		if(nIndex == 4)
		{
			if(mSoundKind == 0)
			{
				if(mSlotPlayType == eSlotPlaySound.eLoopSound)
				{
					bVolumeFadeOutUpdate = true;
					bAutoOff = true;
					sysTime = Time.time;
					lastTime = sysTime;
				}
			}
			else
			{
				if(mFreespinType == eSlotFreeSpinSound.ePatternTrunWildFreeSpinSound)
				{
					bVolumeFadeOutUpdate = true;
					sysTime = Time.time;
					lastTime = sysTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts (bPlay true) or arms a fade-out for (bPlay false) the spin sound; nSoundKind 0
	/// follows mSlotPlayType and 1 follows mFreespinType, and any other value does nothing.
	/// </summary>
	public void PlaySpinGame(bool bPlay, int nSoundKind)
	{
		if(bPlay)
		{
			// Only a start records the kind, so a stop call cannot change which rules Update and
			// the win sounds apply.
			mSoundKind = nSoundKind;
		}

		if(nSoundKind == 0)
		{
			if(bPlay)
			{	
				if(mCurrentSpinSound == null)
					return;

				// Normal mode restarts mNormalSpin at full volume and cancels any pending or
				// running fade.
				if(mSlotPlayType == eSlotPlaySound.eNormalSound)
				{
					if(mCurrentSpinSound.isPlaying)
					{
						mCurrentSpinSound.Stop();
					}

					mNormalSpin.volume = 1.0f;
					mCurrentSpinSound = mNormalSpin;
					mCurrentSpinSound.Play();
					bVolumeUpdate = false;
					bVolumeFadeOutUpdate = false;
				}
				else if(mSlotPlayType == eSlotPlaySound.ePatternSound)
				{
					// Pattern mode advances the ring before stopping the old source, so
					// consecutive spins cycle through mPatternSpin.
					mSlotPlayIndex++;
					
					if(mSlotPlayIndex >= mPatternSpin.Length
						|| mPatternSpin[mSlotPlayIndex] == null)
					{
						mSlotPlayIndex = 0;
					}
					
					if(mCurrentSpinSound.isPlaying)
					{
						mCurrentSpinSound.Stop();
					}
					
					mPatternSpin[mSlotPlayIndex].volume = 1.0f;
					mCurrentSpinSound = mPatternSpin[mSlotPlayIndex];
					mCurrentSpinSound.Play();
					bVolumeUpdate = false;
					bVolumeFadeOutUpdate = false;				
				}
				else if(mSlotPlayType == eSlotPlaySound.eLoopSound)
				{
					// If the win sound is still playing, this call only stops it; the stage sound
					// is started only when the spin sound is idle.
					if(mWinMoneySound.isPlaying)
					{
						mWinMoneySound.Stop();
					}
					else if(!mCurrentSpinSound.isPlaying)
                    {
                        // Stages 1, 2, 9 and 10 play a one-shot reel sound; other stages start the
                        // stage loop the first time and unpause it afterwards, skipping both when
                        // SFX and music are muted.
                        if(SlotGameManager.Instance.mNowStageNum == 1)
                        {
                            SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                        }
                        else if(SlotGameManager.Instance.mNowStageNum == 2)
                        {
                            SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                        }
                        else if(SlotGameManager.Instance.mNowStageNum == 9)
                        {
                            SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                        }
                        else if(SlotGameManager.Instance.mNowStageNum == 10)
                        {
                            SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", float.MaxValue, float.MaxValue, new Vector3());
                        }
                        else if(!bStageLoop)
                        {
                            if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                            {
                                return;
                            }

                            bStageLoop = true;
                            SoundManager.StartBGM(aStageReelSound, true, 1, 1);

                        }
                        else {

                            if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                            {
                                return;
                            }
                            SoundManager.UnPauseBGM(aStageReelSound, 1, 1);
                            }
                    }
                    else
					{
						// Already playing: cancel the pending fade-out and set full volume; Update
						// sees volume 1 and ends the fade-in on the next frame.
						bVolumeFadeOutUpdate = false;
						bFadein = true;
						bVolumeUpdate = true;
						mCurrentSpinSound.volume = 1;
						sysTime = Time.time;
						lastTime = sysTime;
					}
				}
			}
			else 
			{
				// Stopping does not stop the source directly; Update lowers it after
				// DelayUpdateTime, down to MinSoundVolume or to 0 per bAutoOff.
				bVolumeFadeOutUpdate = true;
				sysTime = Time.time;
				lastTime = sysTime;
			}
		}	
		else if(nSoundKind == 1)
		{
			if(bPlay)
            {
				// Normal free spins stop the current sound and cancel fades, then start the stage
				// sounds with a last argument of 1.1.
				if(mFreespinType == eSlotFreeSpinSound.eNormalFreeSpinSound)
				{
					if(mCurrentSpinSound.isPlaying)
					{
						mCurrentSpinSound.Stop();
						bVolumeUpdate = false;
						bVolumeFadeOutUpdate = false;
					}


                    if(SlotGameManager.Instance.mNowStageNum == 1)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 2)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 9)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 10)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(!bStageLoop)
                    {
                        if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                        {
                            return;
                        }
                        bStageLoop = true;
                        SoundManager.StartBGM(aStageReelSound, true, 1, 1.1f);
                    }
                    else {
                        if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                        {
                            return;
                        }
                        SoundManager.UnPauseBGM(aStageReelSound, 1, 1.1f);
                    }
				}				
				else if(mFreespinType == eSlotFreeSpinSound.ePatternFreeSpinSound)
				{
					// The free-spin ring index advances with the same wrap rule as the normal
					// pattern ring, starting from the value SetFreeSpinType gave it.
					mFreeSpinIndex++;
					
					if(mFreeSpinIndex >= mPatternFreespin.Length
						|| mPatternFreespin[mFreeSpinIndex] == null)
					{
						mFreeSpinIndex = 0;
					}
					
					if(mCurrentSpinSound.isPlaying)
					{
						mCurrentSpinSound.Stop();
						bVolumeUpdate = false;
						bVolumeFadeOutUpdate = false;
					}

                    if(SlotGameManager.Instance.mNowStageNum == 1)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 2)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 9)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(SlotGameManager.Instance.mNowStageNum == 10)
                    {
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                    }
                    else if(!bStageLoop)
                    {
                        if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                        {
                            return;
                        }
                        bStageLoop = true;
                        SoundManager.StartBGM(aStageReelSound, true, 1, 1.1f);
                    }
                    else {
                        if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                        {
                            return;
                        }
                        SoundManager.UnPauseBGM(aStageReelSound, 1, 1.1f);
                    }
                }
				else
				{
					if(mFreespinType == eSlotFreeSpinSound.ePatternTrunWildFreeSpinSound)
					{
						// Turn-wild only clamps the index into range and does not advance it.
						if(mFreeSpinIndex < 0 || mFreeSpinIndex >= mPatternFreespin.Length
							|| mPatternFreespin[mFreeSpinIndex] == null)
						{
							mFreeSpinIndex = 0;
						}
						
						if(mWinMoneySound.isPlaying)
						{
							mWinMoneySound.Stop();
						}
						
						if(!mCurrentSpinSound.isPlaying)
                        {
                            if(SlotGameManager.Instance.mNowStageNum == 1)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 2)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 9)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 10)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(!bStageLoop)
                            {
                                if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                {
                                    return;
                                }
                                bStageLoop = true;
                                SoundManager.StartBGM(aStageReelSound, true, 1, 1.1f);
                            }
                            else {
                                if(SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                {
                                    return;
                                }
                                SoundManager.UnPauseBGM(aStageReelSound, 1, 1.1f);
                            }
						}
						
						// These clears are skipped when a muted early return above is taken.
						bSetLoopFreeSpin = false;
						bAutoOff = false;
					}
					else
					{
						if(mWinMoneySound.isPlaying)
						{
							mWinMoneySound.Stop();
						}
						
						// The first loop free spin sets bSetLoopSpin so later reel stops no longer
						// stop the spin sound; here bStageLoop is set before the mute check, and
						// only mutedSFX is tested.
						if(bSetLoopFreeSpin)
						{
							bSetLoopSpin = true;

                            if(SlotGameManager.Instance.mNowStageNum == 1)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 2)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 9)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(SlotGameManager.Instance.mNowStageNum == 10)
                            {
                                SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", 1, 1.1f, new Vector3());
                            }
                            else if(!bStageLoop)
                            {
                                bStageLoop = true;
                                if(SoundManager.Instance.mutedSFX)
                                {
                                    return;
                                }
                                SoundManager.StartBGM(aStageReelSound, true, 1, 1.1f);
                            }
                            else {
                                if(SoundManager.Instance.mutedSFX)
                                {
                                    return;
                                }
                                SoundManager.UnPauseBGM(aStageReelSound, 1, 1.1f);
                            }
						}
						else
						{
							// After a turn-wild spin has cleared bSetLoopFreeSpin, this branch
							// only restores full volume.
							mCurrentSpinSound.volume = 1;
						}
					}
				}
			}
			else 
			{
				// Arms the same delayed fade-out for free spins that Update carries out.
				bVolumeFadeOutUpdate = true;
				sysTime = Time.time;
				lastTime = sysTime;
			}		
		}
	}

	public void DirectSpinSoundStop(int nKind)
	{
		// For kind 0, loop mode keeps its sound running; any non-zero kind stops the current
		// source unconditionally.
		if(nKind== 0)
		{
			if(mSlotPlayType == eSlotPlaySound.eNormalSound
			|| mSlotPlayType == eSlotPlaySound.ePatternSound)
			{
				mCurrentSpinSound.Stop();
			}
		}
		else
		{
			mCurrentSpinSound.Stop();
		}
	}

	public bool GetSoundOn()
	{
		return UserInfo.Instance.GetSoundOn();
	}
	
	public void PlayGetCoinSound()
	{
		if(GetSoundOn())
		{
			mGetCoinSound.Play();
		}
	}
	
	/// <summary>
	/// Makes the loop source current and plays it, only for mode 0 with loop type or mode 1 with
	/// loop free-spin type; in the first case that source is mNormalSpin.
	/// </summary>
	public void LoopSoundPlay()
	{
		if(mSoundKind == 0)
		{
			if(mSlotPlayType == eSlotPlaySound.eLoopSound)
			{	
				mCurrentSpinSound = mLoopSpin;
				mCurrentSpinSound.Play();
			}
		}
		else if(mSoundKind == 1)
		{
			if(mFreespinType == eSlotFreeSpinSound.eLoopFreeSpinSound)
			{
				mCurrentSpinSound = mLoopFreespin;
				mCurrentSpinSound.Play();
			}
		}
	}
	
	public void PlayGreatWinnerSound()
	{
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Cong_Great_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());

		}
	}	

	public void PlayNiceSound()
	{
		if(GetSoundOn())
		{
            SoundManager.PlayCappedSFX("Slot_Cong_Nice_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());
		}
	}	

	public void PlayWinnerSound()
	{
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Cong_Congner_Sound", "Slot_Cong", float.MaxValue, float.MaxValue, new Vector3());
		}
	}	

	/// <summary>
	/// Ducks the spin sound and stops the icon sources but plays no sound of its own.
	/// </summary>
	public void PlayNormalIconSound()
	{
        SetLoopSoundVolume(LoopWindsoundVolume);
		AllIconSoundStop();
		if(GetSoundOn())
		{
		}
	}	
    
    public void PlayNormalIconSound7()
    {
        SetLoopSoundVolume(LoopWindsoundVolume);
        AllIconSoundStop();
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_7", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
	}

    public void PlayNormalIconSound8()
    {
        SetLoopSoundVolume(LoopWindsoundVolume);
		AllIconSoundStop();
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_8", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
	}
    
    /// <summary>
    /// Unlike its siblings, this plays the capped effect even with sound off, and calls
    /// SoundManager.UnPause only when sound is on.
    /// </summary>
    public void PlayNormalIconSound9()
    {
        SetLoopSoundVolume(LoopWindsoundVolume);
        AllIconSoundStop();
        if(GetSoundOn())
        {
            SoundManager.UnPause();
        }
        SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_9", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
    }
    
    public void PlayNormalIconSound10()
    {
        SetLoopSoundVolume(LoopWindsoundVolume);
        AllIconSoundStop();
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_10", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
	}

	public void PlayWildIconSound()
	{
        SetLoopSoundVolume(LoopWindsoundVolume);
		AllIconSoundStop();
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Win_Wild_Icon_Sound", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
	}
	
	public void PlayJackpotIconSound()
	{
        SetLoopSoundVolume(LoopWindsoundVolume);
		AllIconSoundStop();
		if(GetSoundOn())
		{
			SoundManager.PlayCappedSFX("Slot_Win_Jackpot_Icon_Sound", "Slot_Win", float.MaxValue, float.MaxValue, new Vector3());
		}
	}	

    /// <summary>
    /// Does not stop other icon sounds before playing, unlike the normal, wild and jackpot icon
    /// methods.
    /// </summary>
    public void PlayExtraIconSound()
	{
        SetLoopSoundVolume(LoopWindsoundVolume);
		if(GetSoundOn())
		{
			mExtraIconSound.Play();
		}
	}	

	public void PlayExtraFrameIconSound()
	{
		if(GetSoundOn())
		{
			mExtraFrameIconSound.Play();
		}
	}
	
	public void PlayFreeSpinStartSound(bool bPlay = true)
	{
		if(GetSoundOn() && bPlay)
		{
			SoundManager.PlayCappedSFX("Slot_Free_Spin_Popup", "Slot_", float.MaxValue, float.MaxValue, new Vector3());
		}
	}	

	public void PlayFreeSpinMultiplierSound()
	{
		if(GetSoundOn())
		{
			mFreeSpinMultiplierSound.Play();
		}
	}
	
	/// <summary>
	/// nIndex must lie within mTurnWildSound, since the element is read before the index is
	/// checked; index 0 never plays.
	/// </summary>
	public void PlayTurnWildSound(int nIndex)
	{
        SetLoopSoundVolume(LoopWindsoundVolume);

        if(mTurnWildSound[nIndex] != null && nIndex > 0)
        {
            NGUITools.PlaySound(mTurnWildSound[nIndex]);
        }
	}
	
	/// <summary>
	/// Only active child sources are found, which is GetComponentsInChildren's default.
	/// </summary>
	public void AllIconSoundStop()
	{
		AudioSource[] aSound = mIconEffectSound.GetComponentsInChildren<AudioSource>();

		foreach(AudioSource aSource in aSound)
		{
			aSource.Stop();
		}
	}

	/// <summary>
	/// A no-op unless the spin sound is playing and the mode is loop, loop free spin or turn-wild,
	/// so the restore calls with 1 do nothing in the other modes.
	/// </summary>
	public void SetLoopSoundVolume(float fValue)
	{
        if(mCurrentSpinSound == null)
            return;

        if(!mCurrentSpinSound.isPlaying)
            return;

		if(mSoundKind == 0)
		{
			if(mSlotPlayType == eSlotPlaySound.eLoopSound)
			{
				mCurrentSpinSound.volume = fValue;
			}
		}
		else if(mSoundKind == 1)
		{
			if(mFreespinType == eSlotFreeSpinSound.eLoopFreeSpinSound
			|| mFreespinType == eSlotFreeSpinSound.ePatternTrunWildFreeSpinSound)
			{
				mCurrentSpinSound.volume = fValue;
			}
		}
	}

	/// <summary>
	/// SetSoundDown(0) leaves the volume as it is and starts stepping at once; setting bAutoOff
	/// afterwards makes the fade go all the way to 0.
	/// </summary>
	public void SetAutoOff()
	{
		SetSoundDown(0);
		bAutoOff = true;
	}
	
	/// <summary>
	/// Starts an immediate fade-in toward 1, with no delay, and cancels any pending fade-out.
	/// </summary>
	public void SetSoundUp()
	{
		bVolumeUpdate = true;
		bFadein = true;
		bAutoOff = false;
		bVolumeFadeOutUpdate = false;
	}
	
	/// <summary>
	/// Example: SetSoundDown(0.8) jumps to 0.8 and then takes about 30 frames to reach
	/// MinSoundVolume 0.5; a value of 0 or less keeps the current volume.
	/// </summary>
	public void SetSoundDown(float fValue)
	{
		if(fValue > 0)
		{
			mCurrentSpinSound.volume = fValue;
		}
		
		bVolumeUpdate = true;
		bFadein = false;
		bAutoOff = false;		
		bVolumeFadeOutUpdate = false;
	}
	
	/// <summary>
	/// Passing true restarts the DelayUpdateTime wait from now; passing false cancels the wait but
	/// not stepping that has already begun.
	/// </summary>
	public void SetVolumeFadeOutUpdate(bool bUpdate)
	{
		bVolumeFadeOutUpdate = bUpdate;
		
		if(bUpdate)
		{
			sysTime = Time.time;
			lastTime = sysTime;
		}
	}
	
	/// <summary>
	/// Lets the next loop free spin take its first-spin path again.
	/// </summary>
	public void ResetLoopFreeSpin()
	{
		bSetLoopFreeSpin = true;
	}
}
