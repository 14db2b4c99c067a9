/*
 * Runs a pick-one-of-twelve bonus round whose outcomes come from BonusGameController.m_BonusData.
 * Initionalize resets the button visuals and counters, and StartGame copies each stage's first
 * score and hit flag. Each tap goes through ProcessGame, which locks input, adds the stage's score
 * to the total at once and sets m_State to 1. On the next tick FixedUpdate runs StartAni, which
 * animates the tapped button and shows its hit or miss icon, and on the tick after it checks
 * whether every stage has been picked. A hit unlocks input after m_AniDuration through
 * SuccessAnimation, and when picks run out GameOver sends "GameResult" after three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BonusGame4 : MonoBehaviour
{
	/// <summary>
	/// FixedUpdate step: 1 means a tap is waiting for its animation, and 2 means the end-of-round
	/// check is due.
	/// </summary>
	int m_State;
	public GameObject[] m_Button;
	/// <summary>
	/// Two icons per button: index 2 * button shows a miss, and 2 * button + 1 shows a hit.
	/// </summary>
	public GameObject[] m_ButtonIcon;
	/// <summary>
	/// One score popup per button, indexed like m_Button.
	/// </summary>
	public GameObject[] m_ScoreAni;
	public GameObject m_SuccessAni;
	public GameObject m_TotalWineNum;
	public float m_AniDuration;

	int m_PickCount;
	bool m_bSelect = false;

	int m_SelectCount = 0;
	int m_TouchIndex = -1;

	double[] m_EarnedScore;
	int[] m_IconIndex;
	bool[] m_Hit;

	/// <summary>
	/// Set by ProcessGame and cleared only by SuccessAnimation, so input reopens only after a hit's
	/// animation has finished.
	/// </summary>
	bool m_bTouchWait = false;
	bool m_BGameOver = false;

	double m_Score = 0;


	/// <summary>
	/// Must run before the first tap, since ProcessGame indexes m_EarnedScore, which StartGame
	/// allocates. m_ScoreAni needs at least as many entries as m_Button.
	/// </summary>
	void Initionalize()
	{
		BriredorDebug.Log("Bonus Initionalize");
		for(int i = 0; i < m_Button.Length; i++)
		{
			m_Button[i].FindChildGameObject("Background").GetComponent<UISprite>().color = Color.white;
			m_ScoreAni[i].SetActive(false);
			m_ScoreAni[i].GetComponent<NewDigitalNumber>().DestroyNum();
		}

		for(int i = 0; i < m_ButtonIcon.Length; i++)
		{
			m_ButtonIcon[i].SetActive(false);
		}

		m_PickCount = 0;
		m_bSelect = false;

		m_SelectCount = 0;
		m_TouchIndex = -1;

		m_bTouchWait = false;
		m_BGameOver = false;

		m_Score = 0;

		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		StartGame();
	}

	/// <summary>
	/// Splits a pick over two ticks: the animation starts on the first, and the last-pick check
	/// runs on the second. After that, m_bSelect stops further processing until the next tap.
	/// </summary>
	void FixedUpdate()
	{
		if(m_bSelect)
		{
			switch (m_State)
			{
			case 1:

				StartAni();
				m_State = 2;
				break;

			case 2:

				BriredorDebug.Log("m_SelectCount >" + m_SelectCount);
				BriredorDebug.Log("m_PickCount >" + m_PickCount);
				// Game over only when the pick count reaches the stage count; m_BGameOver is set
				// inside GameOver itself.
				if(m_SelectCount == m_PickCount)
				{
					StartCoroutine(GameOver(3f));
				}

				m_bSelect = false;

				break;
			}
		}
	}

	void StartGame()
	{
		int iterator = 0;
		
		MiniGamePlayEntity data = BonusGameController.m_BonusData;
		
		List<StageEntity> slotList = data.ListStage;
		List<int> listStandardScore = data.ListStandardScore;
		m_PickCount = slotList.Count;
		
		m_EarnedScore = new double[m_PickCount];
		m_IconIndex = new int[m_PickCount];
		m_Hit = new bool[m_PickCount];
		
		BriredorDebug.Log("m_PickCount >>> " + m_PickCount);

		for(iterator = 0; iterator < m_PickCount; iterator++)
		{
			StageEntity stage = slotList[iterator];
			List<double> scores = stage.Scores;
			List<bool> hits = stage.Hits;
			m_EarnedScore[iterator] = scores[0];
			m_Hit[iterator] = hits[0];
			BriredorDebug.Log("m_EarnedScore >>> " + m_EarnedScore[iterator]);

			// 슬롯 그림의 index를 추출
			m_IconIndex[iterator] = listStandardScore.IndexOf((int)m_EarnedScore[iterator]);
			BriredorDebug.Log("m_IconIndex >>> " + m_IconIndex[iterator]);
		}

		BriredorDebug.Log("data.EarnedMoney >> " + data.EarnedMoney);
	}

	/// <summary>
	/// Acts only on the tapped button, and the stage is m_SelectCount - 1 because ProcessGame
	/// already counted this pick. Example: tapping the fourth button (index 3) shows icon 6 on a
	/// miss, or icon 7 on a hit and then starts SuccessAnimation.
	/// </summary>
	void StartAni()
	{
		for(int i = 0; i < m_Button.Length; i++)
		{
			if(i == m_TouchIndex)
			{
				m_Button[i].GetComponent<Animation>().Play();

				if(!m_Hit[m_SelectCount - 1])
				{
					m_ButtonIcon[m_TouchIndex * 2].SetActive(true);

					#region SFX
					// 4. 슬롯 Fail 효과음 노출
					SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Fail, 
					                           "BonusStage", 
					                           float.MaxValue, 
					                           float.MaxValue);
					#endregion
				}
				else
				{
					m_ButtonIcon[m_TouchIndex * 2 + 1].SetActive(true);
					StartCoroutine("SuccessAnimation");

					#region SFX
					// 5. [Success] or [Fail] 슬롯 결과 다이얼로그 문구 노출
					SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Success, 
					                           "BonusStage", 
					                           float.MaxValue, 
					                           float.MaxValue);								  
					#endregion
				}
			}
		}
	}

	/// <summary>
	/// Shows the shared success effect and the tapped button's popup with this pick's score, hides
	/// the effect after m_AniDuration, and then reopens input.
	/// </summary>
	IEnumerator SuccessAnimation()
	{
		// 맞춘 스테이지에 보상 글씨 효과 활성화
		m_SuccessAni.SetActive(true);

		m_ScoreAni[m_TouchIndex].SetActive(true);
		m_ScoreAni[m_TouchIndex].GetComponent<NewDigitalNumber>().InitNumber(m_EarnedScore[m_SelectCount -1]);

		yield return new WaitForSeconds(m_AniDuration);
		m_SuccessAni.SetActive(false);

		m_bTouchWait = false;
	}

	/// <summary>
	/// Reads m_SelectCount before incrementing it, so it uses the current stage. The score is added
	/// to the total here, before any animation, and only when it is positive.
	/// </summary>
	void ProcessGame()
	{
		m_bTouchWait = true;
		m_State = 1;
		m_bSelect = true;

		if(m_EarnedScore[m_SelectCount] > 0)
		{
			m_Score += m_EarnedScore[m_SelectCount];
			m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);
		}

		m_SelectCount++;
	}

	IEnumerator GameOver(float delay)
	{
		// Set before waiting, so taps during the delay are ignored. The object stays active while
		// the result is sent.
		m_BGameOver = true;

		// 몇 초 대기
		yield return new WaitForSeconds(delay);

		BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
	}

	//m_Button 버튼 이벤트
	public void TouchEvent_Button1()
	{
		// Each ButtonN handler sets m_TouchIndex to N - 1 and returns early while a pick is locked
		// or the round has ended.
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 0;
		ProcessGame();
	}

	public void TouchEvent_Button2()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 1;
		ProcessGame();
	}

	public void TouchEvent_Button3()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 2;
		ProcessGame();
	}

	public void TouchEvent_Button4()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 3;
		ProcessGame();
	}

	public void TouchEvent_Button5()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 4;
		ProcessGame();
	}

	public void TouchEvent_Button6()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 5;
		ProcessGame();
	}

	public void TouchEvent_Button7()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 6;
		ProcessGame();
	}

	public void TouchEvent_Button8()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 7;
		ProcessGame();
	}

	public void TouchEvent_Button9()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 8;
		ProcessGame();
	}

	public void TouchEvent_Button10()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 9;
		ProcessGame();
	}

	public void TouchEvent_Button11()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 10;
		ProcessGame();
	}

	public void TouchEvent_Button12()
	{
		if(m_bTouchWait || m_BGameOver) return;
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		m_TouchIndex = 11;
		ProcessGame();
	}
}
