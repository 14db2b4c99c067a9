/*
 * Keeps the star point label and gauge in step with server data and flashes an effect when the
 * point total changes. A CommonSetStarPointUI event triggers a fetch from DBManager. The callback
 * saves the old total in BeforePoint, copies mileage, max_mileage and point into UserInfo, then
 * updates the label and the gauge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonStarPointView : MonoBehaviour {
	
	public UISlider StarPointGauge;
	public UILabel PointToSprite;
	public Animation PointMoveAni;
	public GameObject StarPointEffect;

	public int BeforePoint;

	void Awake(){
		// Registered in Awake rather than Start, so events raised between Awake and Start still
		// reach this view.
		EventManager.RegisterListener(EventManager.EVENTTYPE.CommonSetStarPointUI, onStarPointEvent);
	}
	
	// Use this for initialization
	void Start (){
	}
	
	void OnDestroy() {
		EventManager.UnregisterListener(EventManager.EVENTTYPE.CommonSetStarPointUI, onStarPointEvent);
	}
	
	private void onStarPointEvent(EventManager.EVENTTYPE type, params object[] pars)
	{
		switch(type){
		case EventManager.EVENTTYPE.CommonSetStarPointUI:  
			BriredorDebug.Log("onStarPointEVent!!!!!!!!!!!#!#!##");
			SetCommonStartPointUI();
			break;
		}
	}

	public void SetCommonStartPointUI(){
		BriredorDebug.Log ("SEtCommonStartPoinUI Done!!!!fjepfjpefjfe");
		DBManager.Instance.GetStarPointInfo (starPointInfo => {
		//point

			BeforePoint = GameInfoManager.Instance.UserInfo.point;

			// BeforePoint is read just above, before point is overwritten here; reversing the
			// order would stop SetStarPointSlider from seeing any change.
			GameInfoManager.Instance.UserInfo.mileage = starPointInfo.mileage;
			GameInfoManager.Instance.UserInfo.max_mileage = starPointInfo.max_mileage;
			GameInfoManager.Instance.UserInfo.point = starPointInfo.point;

			// "n0" formats with group separators and no decimals, for example 12345 as 12,345 in
			// an en-US culture.
			PointToSprite.text = GameInfoManager.Instance.UserInfo.point.ToString ("n0");
			SetStarPointSlider ();
		});
	}

	public void SetStarPointSlider() {
		// Zero mileage sets the gauge to 0 without dividing.
		if(GameInfoManager.Instance.UserInfo.mileage == 0) {
			StarPointGauge.sliderValue = 0;
		}else {
			StarPointGauge.sliderValue = (float)(GameInfoManager.Instance.UserInfo.mileage / GameInfoManager.Instance.UserInfo.max_mileage);
		}
		// For example, a BeforePoint of 100 and a new point of 120 start the effect, while equal
		// totals skip it.
		if (BeforePoint != GameInfoManager.Instance.UserInfo.point) {
			StartCoroutine (GetPointAnimation ());
		}
	}

	/// <summary>
	/// Shows the effect 1 second after the update and hides it 1.5 seconds later.
	/// </summary>
	IEnumerator GetPointAnimation() {
		yield return new WaitForSeconds(1.0f);
		StarPointEffect.SetActive (true);
		yield	return new WaitForSeconds (1.5f);
		StarPointEffect.SetActive (false);
	}

}
