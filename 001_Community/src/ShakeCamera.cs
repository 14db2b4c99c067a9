using UnityEngine;

public class ShakeCamera : MonoBehaviour {

	public Animation 	mAni;

	[System.NonSerialized]
	public bool			mbShake		= false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both branches rewind the "aniSceneShake" clip, so the next shake starts at its beginning.
	/// </summary>
	public void		SetShakeCamera	( bool bShake )
	{
		mbShake		= bShake;

		if(bShake)
		{
			mAni[ "aniSceneShake" ].normalizedTime	= 0.0f;
			mAni.Play();
		}
		else
		{
			mAni[ "aniSceneShake" ].normalizedTime	= 0.0f;
			mAni.Stop();
		}
	}
}
