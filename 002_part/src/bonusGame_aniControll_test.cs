/*
 * Plays a named clip on aniObj, which needs an Animation component.
 */
using UnityEngine;

[System.Serializable]
public class bonusGame_aniControll_test : MonoBehaviour
{
	public GameObject aniObj;
	
	
	
	public void aniPlay(string aniName) {	aniObj.GetComponent<Animation>().Play(aniName);}
}
