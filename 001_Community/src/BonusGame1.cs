/*
 * Runs a box-pick bonus round. StartGame reads the first stage's first score from
 * BonusGameController.m_BonusData, finds its 1-based position in the standard score list, and
 * plans in m_Value which icon each touch will reveal, with the winning icon's last pick placed at
 * the end. Each box touch goes through a TouchEvent handler into ProcessGame, which takes the next
 * planned icon. FixedUpdate then plays the animations and, once m_PickCount picks are made, starts
 * GameOver, which shows the total, plays the winning icon's score animation and sends GameResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// BonusGame1 (box pick)
/// </summary>
public class BonusGame1 : MonoBehaviour
{
	#region _변수
	[System.NonSerialized]
	public int					m_State			= 0;		// 상태
	[System.NonSerialized]
	public bool					m_Hit			= false;	// 당첨 여/부
	
	public GameObject[]			m_Button;					// 박스 선택 버튼
	public GameObject[]			m_LightEffect;				// 선택버튼 빛 효과
	public GameObject[]			m_ManAni;					// 상자에서 병을 꺼내는 사람 효과
	public GameObject[]			m_ManIconAni;				// 사람 점수 변경 효과
	public GameObject[]			m_IconAni;					// 상자 점수 변경 효과
	public GameObject[]			m_BallAni;
	public Animation[]			m_BallScoreAni;
	public GameObject[]			m_ScoreNum;					// 상자 당첨 금액
	public GameObject			m_TotalWineNum;				// 전체 상금

	int							m_SelectCount	= 0;		// 선택한 개수 (눈으로 확인되는 개수)
	/// <summary>
	/// Drawn as 5 to 10 in StartGame; the round ends when m_SelectCount reaches it.
	/// </summary>
	int							m_PickCount		= 0;		// 실제 당첨될 개수

	bool						m_bSelect		= false;
	[System.NonSerialized]
	public int[]				m_Value			= new int[16];
	int[]						m_IconSelectCount;			// 선택한 점수 카운트
	/// <summary>
	/// Each entry is the child count of the matching m_BallAni object, so there is one ball child
	/// per possible pick of that icon.
	/// </summary>
	int[]						m_IconSelectMax;			// 점수 안에 들어있는 맥스 카운트

	/// <summary>
	/// m_TouchIndex is the last touched box (0 to 15), used to animate, light and disable it;
	/// m_SelectIndex is the 0-based icon of the current pick; m_ResultIndex is the 1-based winning
	/// icon, -1 until StartGame finds it.
	/// </summary>
	int							m_TouchIndex	= -1;
	int							m_SelectIndex	= -1;
	int							m_ResultIndex	= -1;

	/// <summary>
	/// Held true for 0.5 s by SetTouchWait after each touch so repeated taps are ignored.
	/// </summary>
	bool						m_bTouchWait	= false; // 연타 방깅

	bool						m_BGameOver		= false; // Game Result 체크
	double						m_Score			= 0; // 현재 입력된 점수
	#endregion _변수

	/// <summary>
	/// Resets counters and visuals: re-enables every box collider, hides every light and every ball
	/// child (looked up by two-digit names "01", "02" and so on), zeroes the total, then builds a
	/// new round through StartGame. m_LightEffect is indexed like m_Button, so it needs at least as
	/// many entries.
	/// </summary>
	void Initionalize() // 초기 설정
	{
		int i = 0;

		BriredorDebug.Log("Bonus Initionalize");
		m_TouchIndex	= -1;
		m_SelectCount	= 0;
		m_PickCount		= 0;
		m_bSelect		= false;
		m_SelectIndex	= -1;
		m_ResultIndex	= -1;
		m_bTouchWait	= false; // 연타 방깅
		m_BGameOver		= false; // Game Result 체크
		m_Score = 0; // 현재 입력된 점수

		for (i = 0 ; i < m_Button.Length ; i++)
		{
			m_Button[i].GetComponent<BoxCollider>().enabled = true;
			m_LightEffect[i].SetActive(false);
		}
		for (i = 0 ; i < m_BallAni.Length ; i++ )
		{
			for (int j = 1 ; j <= m_BallAni[i].transform.childCount ; j++ )
			{
				string name = j.ToString ("D2");
				GameObject ball = m_BallAni[i].FindChildGameObject (name);
				ball.SetActive (false);
			}
		}
		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		StartGame ();
	}

	/// <summary>
	/// Advances one pick over two physics steps after ProcessGame sets m_bSelect: state 1 plays the
	/// animations, state 2 checks whether all planned picks are made and, if so, starts GameOver
	/// with 3.5 s between its phases. Clearing m_bSelect stops further steps until the next touch.
	/// </summary>
	void FixedUpdate ()
	{
		if (m_bSelect)
		{
			switch (m_State)
			{
			case 1: // 랜덤 돌리기.
				StartAni (m_SelectIndex);
				m_State = 2;
				break;

			case 2: // 체크
				BriredorDebug.Log ("m_SelectCount >" + m_SelectCount);
				BriredorDebug.Log ("m_PickCount >" + m_PickCount);
				if (m_SelectCount == m_PickCount)
				{
					StartCoroutine (GameOver (3.5f));
				}
				m_bSelect = false;
				break;

			default:
				break;
			}
		}
	}
	/// <summary>
	/// Reads the round data, shows each standard score on its box label, and fills m_Value with the
	/// reveal order.
	/// </summary>
	void StartGame ()
	{
		int i = 0;
		MiniGamePlayEntity entity = BonusGameController.m_BonusData;

		List <StageEntity> listStage = entity.ListStage;
		StageEntity stageEntity = listStage[0];

		List <double> scores = stageEntity.Scores;
		List <int> Scores = entity.ListStandardScore;

		// If several standard scores equal the stage score, the last match wins. Later code
		// indexes with m_ResultIndex - 1, so the score must appear in the list.
		for (i = 0 ; i < Scores.Count ; i++)
		{
			double d = Scores[i];
			if (d == scores[0])
			{
				m_ResultIndex = i + 1;
			}
		}
		// The first stage score becomes the total shown at game over.
		m_Score = double.Parse (scores[0].ToString ());

		BriredorDebug.Log ("m_ResultIndex >>> " + m_ResultIndex);

		// m_ScoreNum[i] shows ListStandardScore[i], so the list needs at least m_ScoreNum.Length
		// entries.
		for (i = 0 ; i < m_ScoreNum.Length ; i++)
		{
			double increase = Scores[i];
			m_ScoreNum[i].GetComponent<NewDigitalNumber>().InitNumber (increase);
		}

		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(0d);

		m_IconSelectCount = new int[m_IconAni.Length];
		m_IconSelectMax = new int[m_IconAni.Length];
		for (i = 0 ; i < m_IconAni.Length ; i++)
		{
			m_IconSelectMax[i] = m_BallAni[i].transform.childCount;	// 선택지가 발이 될 수도 있으니 선택지의 총합을 미리 구해두자.
			m_IconSelectCount[i] = 0; //	선택한 횟수
		}

		// Unity's integer Random.Range excludes the upper bound, so this yields 5 to 10.
		m_PickCount = Random.Range (5, 11);																	// 당첨될 회수는 5 ~ 10회

		int maxResultCount = m_IconSelectMax[m_ResultIndex - 1];											// 결과에 찍힐 결과 횟수 
		int randomValue = 0;																				// 랜덤 값

		// The winner fills its first maxResultCount - 1 slots here; its final pick is added after
		// the shuffle. Example: 3 ball children and m_PickCount 7 give slots 0 and 1 as the
		// result, slots 2 to 5 as random other icons, and slot 6 as the result.
		for (i = 0 ; i < maxResultCount - 1 ; i++)															// m_Value에 뽑힐 순서. 최대 회수.
		{
			m_Value[i] = m_ResultIndex;																		// 먼저 m_ResultIndex인곳을 찜해두고.
		}

		// Fills the remaining slots before the last with icons 1 to 4 other than the winner,
		// redrawing until CheckAnotherValue accepts one, so no other icon reaches its full ball
		// count.
		for (; i < m_PickCount - 1 ; i++)
		{
			randomValue = Random.Range (1, 5);

			while (true)
			{
				if (randomValue != m_ResultIndex)															// 다시 굴려야 하는 숫자는 m_ResultIndex와 달라야 한다.
				{
					if (CheckAnotherValue (randomValue, i+1))												// 랜덤 숫자를 굴려서 포인터 체크를 해줌.
					{
						m_Value[i] = randomValue;
						if (m_Value[i] == 0)
						{
							BriredorDebug.Log (i + "!! m_Value : " + m_Value[i]);
						}
						break;																				// 이제 체크 하지 마라.
					}
				}
				randomValue = Random.Range (1, 5);															// 랜덤 숫자를 다시 굴려보자.
			}
		}

		// Swaps slot i with a random slot in 0..m_PickCount - i - 2. With m_PickCount 7 and i 0,
		// Random.Range(1, 7) - 1 gives 0 to 5. The last slot is never included, so it can be set
		// to the winner afterwards.
		for (i = 0 ; i < m_PickCount - 1 ; i++) {																// 마지막에 뜰 총당첨 금액을 섞어주자.
			int rnd = Random.Range (1, m_PickCount - i) - 1;
			int temp = m_Value[i];

			m_Value[i] = m_Value[rnd];
			m_Value[rnd] = temp;

			if (m_Value[i] == 0)
			{
				BriredorDebug.Log (i + "@@ m_Value : " + m_Value[i]);
			}

		}
		// Placing the winner last makes the winning icon's final planned pick the final touch of
		// the round.
		m_Value[m_PickCount-1] = m_ResultIndex;

		for (i = 0 ; i < m_PickCount ; i++)
		{
			BriredorDebug.Log (i + " m_Value : " + m_Value[i]);
		}
	}
	/// <summary>
	/// Plays the touched box animation, the man sequence (the first object is enabled, the rest are
	/// played), and the icon's score change. It then reveals the ball child named by the icon's
	/// pick count in two digits; ProcessGame has already incremented that count, so an icon's first
	/// pick shows "01". The method reads m_SelectIndex and m_TouchIndex rather than its argument.
	/// </summary>
	void StartAni (int selectIdx)
	{
		if (m_SelectIndex < 0)
			return;

		BriredorDebug.Log("StartAni >>> selectIdx =" + selectIdx);

		m_Button[m_TouchIndex].GetComponentInChildren<Animation>().Play();
		m_ManAni[0].SetActive(true);
		for(int i=1 ; i<m_ManAni.Length ; ++i)
			m_ManAni[i].GetComponent<Animation>().Play();

		m_ManIconAni[m_SelectIndex].SetActive(true);
		m_IconAni[m_SelectIndex].GetComponent<Animation>().Play();
		m_IconAni[m_SelectIndex].FindChildGameObject ("Rocation").GetComponentInChildren<Animation> ().Play ();

		BriredorDebug.Log ("Ball Animation > " + m_IconSelectCount[m_SelectIndex]);
		string name = m_IconSelectCount[m_SelectIndex].ToString ("D2");
		GameObject go = m_BallAni[m_SelectIndex].FindChildGameObject (name);
		go.SetActive (true);
		go.GetComponent<Animation> ().Play ();

		m_LightEffect[m_TouchIndex].SetActive(true);
	}

	/// <summary>
	/// Handles one touch: locks input for 0.5 s, disables the touched box, takes the next icon from
	/// m_Value by m_SelectCount (minus one, since entries are 1-based) and counts it, then hands
	/// off to FixedUpdate through m_bSelect and state 1.
	/// </summary>
	void ProcessGame ()
	{
		StartCoroutine (SetTouchWait ());
		m_Button[m_TouchIndex].GetComponent<BoxCollider>().enabled = false;
		BriredorDebug.Log("ProcessGame !!!!!!!!!!!!!!!!!!!!! " + m_State);
		m_State = 0;
		m_bSelect = true;

		m_SelectIndex = m_Value[m_SelectCount] -1;
		m_IconSelectCount[m_SelectIndex] ++; // 선택지가 선택된 횟수를 체크.
		BriredorDebug.Log ("m_SelectIndex > " + m_SelectIndex);
		BriredorDebug.Log ("m_IconSelectCount > " + m_IconSelectCount[m_SelectIndex]);

		m_SelectCount++;
		m_State = 1;
	}


	IEnumerator SetTouchWait ()
	{
		m_bTouchWait = true;
		BriredorDebug.Log ("Touch XXXXXXXXXXXXXXXXXX");
		yield return new WaitForSeconds (0.5f);
		BriredorDebug.Log ("Touch OOOOOOOOOOOOOOO");
		m_bTouchWait = false;
	}

	/// <summary>
	/// Sets the displayed total and blocks further touches, waits for delay, plays the winning
	/// icon's score animation, waits again, then sends GameResult to the bonus game script.
	/// </summary>
	IEnumerator GameOver (float delay)
	{
		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);
		m_BGameOver = true;
		yield return new WaitForSeconds (delay);
		m_BallScoreAni[m_ResultIndex - 1].Play();
		yield return new WaitForSeconds (delay);

		BonusGameController.Instance.m_BonusGameScript.SendMessage ("GameResult");
	}
	#region _BUTTON_EVENT

	/// <summary>
	/// Each of the sixteen handlers ignores the tap while input is locked or the round is over.
	/// Otherwise it plays the pick sound and passes its fixed box index (0 to 15) to ProcessGame.
	/// </summary>
	public void TouchEvent_Light1()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);

		m_TouchIndex = 0;
		ProcessGame ();
	}
	public void TouchEvent_Light2()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);

		
		m_TouchIndex = 1;
		ProcessGame ();
	}
	public void TouchEvent_Light3()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 2;
		ProcessGame ();
	}
	public void TouchEvent_Light4()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 3;
		ProcessGame ();
	}
	public void TouchEvent_Light5()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 4;
		ProcessGame ();
	}
	public void TouchEvent_Light6()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 5;
		ProcessGame ();
	}
	public void TouchEvent_Light7()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 6;
		ProcessGame ();
	}
	public void TouchEvent_Light8()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 7;
		ProcessGame ();
	}
	public void TouchEvent_Light9()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 8;
		ProcessGame ();
	}
	public void TouchEvent_Light10()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);
		m_TouchIndex = 9;
		ProcessGame ();
	}
	public void TouchEvent_Light11()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 10;
		ProcessGame ();
	}
	public void TouchEvent_Light12()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 11;
		ProcessGame ();
	}
	public void TouchEvent_Light13()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 12;
		ProcessGame ();
	}
	public void TouchEvent_Light14()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 13;
		ProcessGame ();
	}
	public void TouchEvent_Light15()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 14;
		ProcessGame ();
	}
	public void TouchEvent_Light16()
	{
		if (m_bTouchWait || m_BGameOver)
			return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero);


		m_TouchIndex = 15;
		ProcessGame ();
	}
	#endregion
	#region _CHECK_FUNC

	/// <summary>
	/// 최대 당첨 횟수의 OVER 확인
	/// </summary>
	/// <returns><c>true</c>, if max value was checked, <c>false</c> otherwise.</returns>
	/// <param name="value">Value.</param>
	bool CheckMaxValue (int value)
	{
		// Increments the given 0-based icon's pick count as a side effect, then returns false once
		// that count reaches the icon's maximum.
		BriredorDebug.Log ("CheckMaxValue > " + value);
		m_IconSelectCount[value]++;
		if (m_IconSelectCount[value] >= m_IconSelectMax[value])
		{
			BriredorDebug.Log ("m_IconSelectCount[value] >= m_IconSelectMax[value]");
			return false;
		}
		return true;
	}


	/// <summary>
	/// 결과에 포함되는 점수가 최대 당첨 횟수에 도달하지 않도록 체크.
	/// </summary>
	/// <returns><c>true</c>, if another value was checked, <c>false</c> otherwise.</returns>
	/// <param name="nValue">N value.</param>
	/// <param name="nMaxIndex">N max index.</param>
	bool CheckAnotherValue (int nValue, int nMaxIndex)	// 결과가 나온 숫자는, 무조건 최대 당첨 횟수보다 1 작으므로, 그 이상은 반환
	{
		// Counts how often nValue appears among the first nMaxIndex entries of m_Value, skipping
		// entries equal to the winner, and rejects it once that count reaches its ball count minus
		// one. Example: for an icon with 4 balls, two earlier occurrences are accepted and a third
		// causes rejection.
		int count = 0;
		for (int i = 0 ; i < nMaxIndex; i++)
		{
			if (nValue == m_Value[i])
			{
				if (m_ResultIndex != m_Value[i])
				{
					count++;
					if (count >= m_IconSelectMax[nValue - 1] - 1)
					{
						return false;
					}
				}
			}
		}
		return true;
	}
	#endregion
}
