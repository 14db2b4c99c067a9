/*
 * A three-way pick screen. Each touch handler plays the pick sound and passes its fixed index (0,
 * 1 or 2) to ProcessGame. ProcessGame hides this screen and starts the bonus controller's second
 * stage with that index.
 */
using UnityEngine;

public class BonusGame3_1 : MonoBehaviour {

	public UISlider[] m_Char1State;
	public UISlider[] m_Char2State;
	public UISlider[] m_Char3State;


	/// <summary>
	/// Sets each character's three gauges to fixed levels of 1, 0.7 or 0.3.
	/// </summary>
	void Initionalize() {
		m_Char1State[0].sliderValue = 1;
		m_Char1State[1].sliderValue = 0.7f;
		m_Char1State[2].sliderValue = 0.3f;

		m_Char2State[0].sliderValue = 0.7f;
		m_Char2State[1].sliderValue = 0.7f;
		m_Char2State[2].sliderValue = 0.3f;

		m_Char3State[0].sliderValue = 0.3f;
		m_Char3State[1].sliderValue = 0.7f;
		m_Char3State[2].sliderValue = 1;
	}


	void ProcessGame(int charIndex) {
		gameObject.SetActive(false);

		BonusGameController.Instance.GetStage2().SetActive(true);
		// The stage is activated first because Unity doesn't deliver messages to inactive objects.
		// The call then reaches every component there with a method named Initionalize.
		BonusGameController.Instance.GetStage2().SendMessage("Initionalize", charIndex);
	}

	public void TouchEvent_Button1() {
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);
		ProcessGame(0);
	}

	public void TouchEvent_Button2() {
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);
		ProcessGame(1);
	}

	public void TouchEvent_Button3() {
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);
		ProcessGame(2);
	}
}
