/*
 * Spawns a copy of the mSpecialIconStopShow panel at a given position, using the rotation cached
 * from this transform in Start. It then reparents the copy under the scene object named Anchor.
 */
using UnityEngine;

public class IconEffect : MonoBehaviour 
{
	public Transform mBigIconBgNo = null;
	public Transform mBigIconBgYes = null;

	public UIPanel mSpecialIconStopShow;

	public Transform mSpecialIconBgNo;
	public Transform mSpecialIconBgYes;

	public Transform mFrameEffectNext;

	public Transform thisTrans = null;
	// Use this for initialization
	void Start () 
	{  
		thisTrans = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void AddSpecialIconStopShow( Vector3 vPos )
	{  
		UIPanel mEffect = Instantiate( mSpecialIconStopShow, vPos, thisTrans.rotation ) as UIPanel;
		
		// The lookup by name runs on every call, and .transform throws if no object named Anchor
		// exists.
		Transform mAnchor = GameObject.Find("Anchor").transform;
		
		mEffect.transform.parent = mAnchor;
	}
}
