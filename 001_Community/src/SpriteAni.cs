/*
 * Switches one Animation between two named clips, indexed by BlingState None and Play, and
 * remembers the current state in mNowIndex. AniPlay and StopAniPlay restart a clip only when the
 * state changes, while StageClear forces the None clip regardless of the current state.
 */
using UnityEngine;

public class SpriteAni : MonoBehaviour {

	public Animation mAni = null;

	public string[] mAniName = new string[2];

	private int mNowIndex = (int)BlingState.None;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public void StageClear()
	{
		mNowIndex = (int)BlingState.None;
		mAni.Play( mAniName[(int)BlingState.None] );
		mAni.Play( mAniName[(int)BlingState.None], PlayMode.StopAll );
	}

	public void AniPlay()
	{
		if( mNowIndex != (int)BlingState.Play )
		{
			mNowIndex = (int)BlingState.Play;
			mAni.Play( mAniName[(int)BlingState.Play] );
			mAni.Play( mAniName[(int)BlingState.Play], PlayMode.StopAll );
		}
	}

	public void StopAniPlay()
	{
		if( mNowIndex != (int)BlingState.None )
		{
			mNowIndex = (int)BlingState.None;
			mAni.Play( mAniName[(int)BlingState.None] );
			mAni.Play( mAniName[(int)BlingState.None], PlayMode.StopAll );
		}
	}
}
