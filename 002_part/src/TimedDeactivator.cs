/*
 * Turns its own GameObject off or destroys it after timeOut seconds, either from Update through
 * the setActive and destroy flags or from the public timer methods.
 */
using UnityEngine;

[System.Serializable]
public class TimedDeactivator : MonoBehaviour
{
	public float timeOut = 1.0f;
	public bool setActive;
	public bool destroy;
	public bool isCheckDeActive = true;
	// Update is called once per frame
	void Update () 
	{
		if(setActive == true && isCheckDeActive)
		{
			// Cleared before scheduling so Update queues only one pending setActiveFalse at a
			// time; setActiveFalse sets it back to true.
			isCheckDeActive = false;
			Invoke("setActiveFalse",timeOut);
		}
		
		if(destroy == true)	Destroy(this.gameObject,timeOut);
	}
	
	
	
	public void setActiveTrue(){ gameObject.SetActive(true); }	
	public void setActiveFalse(){ isCheckDeActive = true; gameObject.SetActive(false); 	}
	public void setActiveTrueTimer(){ 	Invoke("setActiveTrue",timeOut);   }	
	public void setActiveFalseTimer(){	Invoke("setActiveFalse",timeOut); }
	public void destroyed() { Destroy(this.gameObject,timeOut); }
}
