/*
 * Once SetEffectShow arms it, this waits each frame for the Ani animation to stop. It then hides
 * this object and the optional background, and sends a message to obReceiver if one is set.
 */
using UnityEngine;

public class EffectAutoClose : MonoBehaviour {

	public GameObject EffectBG = null;
	public GameObject Ani = null;

	private bool bShow = false;

	public GameObject obReceiver;
	public string strMessage;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (bShow == true && Ani.activeSelf == true)
		{
			if (Ani.GetComponent<Animation>().isPlaying == false)
			{
				base.gameObject.SetActive(false);
				if(EffectBG != null)
				{
					EffectBG.SetActive(false);
				}
				bShow = false;

				if (null != obReceiver)
				{
					// A null or empty strMessage falls back to the method name EffectAutoClose.
					if (string.IsNullOrEmpty(strMessage))
					{
						obReceiver.SendMessage("EffectAutoClose", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						obReceiver.SendMessage(strMessage, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
    
	public void SetEffectShow()
	{
		bShow = true;
	}
}
