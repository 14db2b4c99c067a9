/*
 * Runs a penalty-kick bonus round. Initionalize(charIndex) resets the scene for one goalkeeper,
 * loads each stage's first score and hit flag from BonusGameController.m_BonusData, and schedules
 * StartInit to show the keeper and the three shot buttons. A touch handler stores the tapped
 * direction, and ProcessGame hides the other buttons, picks a ball slot and sets m_State to 1 with
 * m_bSelect. FixedUpdate starts StartAni on one tick and, on the next, checks whether every pick
 * is spent; if so, GameOver sends "GameResult" after five seconds. A hit adds the stage's score
 * and resets the buttons 1.5 seconds later, while a miss leaves them as ProcessGame set them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BonusGame3_2 : MonoBehaviour
{
	/// <summary>
	/// Step of the per-pick state machine read by FixedUpdate: ProcessGame sets it to 1, and
	/// FixedUpdate moves it to 2 after starting the animation.
	/// </summary>
	int m_State;
	private int m_KeeperIndex = -1;
	/// <summary>
	/// Number of m_KeeperAni entries per keeper. Slot 0 of a block plays the keeper animation, and
	/// slots 1 to 5 are shown one per ball direction.
	/// </summary>
	private int m_KeeperAniCount = 6;
	/// <summary>
	/// First m_KeeperAni index of the current keeper's block, equal to m_KeeperIndex *
	/// m_KeeperAniCount.
	/// </summary>
	private int m_KeeperStartIndex = -1;
	public GameObject[] m_Button;
	public GameObject[] m_ButtonShader;
	public GameObject[] m_GoalKeeper;
	public GameObject[] m_KeeperAni;
	public string[] m_KeeperAniName;
	public GameObject[] m_KeeperHeadAni;
	public string[] m_KeeperHeadAniName;
	public GameObject[] m_BallSuccess;
	public GameObject[] m_BallCollect;
	public GameObject[] m_BallCollectShadow;
	public GameObject[] m_BGAni;
	public GameObject[] m_ResultText;
	public GameObject m_ResultScore;
	public GameObject m_TotalWineNum;
	public float m_AniDuration;

	/// <summary>
	/// Number of stages in the bonus data, which is how many picks the round allows.
	/// </summary>
	int m_PickCount;
	bool m_bSelect = false;

	/// <summary>
	/// Ball slot 0 to 4 chosen for the current pick: touch 0 gives 0 or 1, touch 1 gives 2 or 3,
	/// and touch 2 gives 4.
	/// </summary>
	int m_SelectIndex = -1;
	/// <summary>
	/// Picks made so far. ProcessGame increments it before the animation runs, so StartAni reads
	/// the current stage at m_SelectCount - 1.
	/// </summary>
	int m_SelectCount = 0;
	int m_TouchIndex = -1;

	/// <summary>
	/// Per-stage results filled by StartGame and indexed by pick order.
	/// </summary>
	double[] m_EarnedScore;
	int[] m_IconIndex;
	bool[] m_Hit;

	bool m_bTouchWait = false;
	/// <summary>
	/// Checked by the touch handlers and set by FixedUpdate once the last pick has been processed.
	/// </summary>
	bool m_BGameOver = false;

	double m_Score = 0;

	/// <summary>
	/// Must run before any touch, because it allocates the per-stage arrays through StartGame and
	/// sets the keeper block used by StartInit and StartAni. charIndex indexes m_GoalKeeper
	/// directly.
	/// </summary>
	void Initionalize(int charIndex)
	{
		BriredorDebug.Log("Bonus Initionalize");

		m_State = 0;

		for(int i = 0; i < m_BallSuccess.Length; i++)
		{
			m_BallSuccess[i].SetActive(false);
		}

		for(int i = 0; i < m_BallCollect.Length; i++)
		{
			m_BallCollect[i].SetActive(false);
		}

		for(int i = 0; i < m_BallCollectShadow.Length; i++)
		{
			m_BallCollectShadow[i].SetActive(false);
		}

		for(int i = 0; i < m_ResultText.Length; i++)
		{
			m_ResultText[i].SetActive(false);
		}

		// Keeper 모델링 초기화
		m_KeeperIndex = charIndex;
		// Example: with six entries per keeper, charIndex 2 gives start index 12, so that keeper
		// uses entries 12 to 17.
		m_KeeperStartIndex = m_KeeperIndex * m_KeeperAniCount;

		for(int i = 0; i < m_GoalKeeper.Length; i++)
		{
			m_GoalKeeper[i].SetActive(false);
		}

		m_GoalKeeper[m_KeeperIndex].SetActive(true);

		m_PickCount = 0;
		m_bSelect = false;
		m_SelectIndex = -1;
		m_SelectCount = 0;
		m_TouchIndex = -1;
		m_bTouchWait = false;
		m_BGameOver = false;
		m_Score = 0;

		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		// StartGame must come before any pick because ProcessGame and StartAni index the arrays it
		// allocates.
		StartGame();

		// 각 버튼 위에 공 모양과 골키퍼 애니메이션 리셋
		StartCoroutine("StartInit", 0f);
	}

	/// <summary>
	/// Handles a pick over two ticks: the tick after ProcessGame starts the animation, and the next
	/// tick checks for the end of the round and clears m_bSelect so nothing runs until the next
	/// touch.
	/// </summary>
	void FixedUpdate()
	{
		if(m_bSelect)
		{
			switch (m_State)
			{
			case 1:

				if(m_TouchIndex >= 0)
				{
					StartCoroutine(StartAni());
				}
				m_State = 2;
				break;

			case 2:

				BriredorDebug.Log("m_SelectCount >" + m_SelectCount);
				BriredorDebug.Log("m_PickCount >" + m_PickCount);
				// All stages are used, so further touches are blocked and the last animation gets
				// time to play before the result is reported.
				if(m_SelectCount == m_PickCount)
				{
					m_BGameOver = true;
					StartCoroutine(GameOver(5f));
				}

				m_bSelect = false;

				break;
			}
		}
	}

	/// <summary>
	/// Copies only the first entry of each stage's Scores and Hits, so each stage must carry at
	/// least one of each; m_PickCount becomes the stage count.
	/// </summary>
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
		}

		BriredorDebug.Log("data.EarnedMoney >> " + data.EarnedMoney);

	}

	/// <summary>
	/// Started by name with a delay, it resets the field for the next pick. It hides the current
	/// keeper's five direction overlays, plays the clip at name index m_KeeperIndex * 2 on body and
	/// head, re-enables all buttons with their colliders and shadows, and clears the balls, result
	/// texts and result score.
	/// </summary>
	IEnumerator StartInit(float duration)
	{
		yield return new WaitForSeconds(duration);

		BriredorDebug.Log(" StartInit");
		
		// Starts one past the block start so slot 0, the animated body, stays active; keeper 1
		// hides indexes 7 to 11.
		for(int i = m_KeeperStartIndex +1; i < m_KeeperStartIndex + m_KeeperAniCount; i++)
		{
			BriredorDebug.Log("iiiii >" + i);
			m_KeeperAni[i].SetActive(false);
		}
		
		int keeperAniIdx = m_KeeperIndex * 2;
		
		BriredorDebug.Log("StartAni >>> m_KeeperIndex >>" + m_KeeperIndex);
		
		string aniName = m_KeeperAniName[keeperAniIdx];
		
		BriredorDebug.Log("StartAni >>> aniName >>" + aniName);
		
		BriredorDebug.Log("StartAni >>> m_KeeperStartIndex >>" + m_KeeperStartIndex);
		
		m_KeeperAni[m_KeeperStartIndex].GetComponent<Animation>().Play(aniName);

		aniName = m_KeeperHeadAniName[keeperAniIdx];
		
		BriredorDebug.Log("StartAni >>> m_KeeperHeadName >>" + aniName);
		
		m_KeeperHeadAni[m_KeeperIndex].GetComponent<Animation>().Play(aniName);

		
		for(int i = 0; i < m_Button.Length; i ++)
		{
			m_Button[i].SetActive(true);
			m_Button[i].GetComponent<BoxCollider>().enabled = true;
			m_ButtonShader[i].SetActive(true);
		}
		
		for(int i = 0; i < m_BallSuccess.Length; i++)
		{
			m_BallSuccess[i].SetActive(false);
		}
		
		for(int i = 0; i < m_BallCollect.Length; i++)
		{
			m_BallCollect[i].SetActive(false);
		}
		
		for(int i = 0; i < m_ResultText.Length; i++)
		{
			m_ResultText[i].SetActive(false);
		}

		m_ResultScore.SetActive(false);
		// DestroyNum clears the previous score digits, and m_bAlphaAni is turned on for the next
		// display.
		m_ResultScore.GetComponent<NewDigitalNumber>().DestroyNum();
		m_ResultScore.GetComponent<NewDigitalNumber>().m_bAlphaAni = true;
	}

	/// <summary>
	/// Plays the clip at name index m_KeeperIndex * 2 + 1 and shows the overlay for the chosen
	/// slot. It then shows either the success ball at that slot or a collect ball at another index.
	/// After two seconds a hit shows the earned score, adds it to the total one second later and
	/// schedules StartInit, while a miss only shows the fail text.
	/// </summary>
	IEnumerator StartAni()
	{
		BriredorDebug.Log("StartAni >>> m_SelectCount >>> " + m_SelectCount);

		int keeperAniIdx = m_KeeperIndex * 2 + 1;

		BriredorDebug.Log("StartAni >>> m_KeeperIndex >>" + m_KeeperIndex);

		string aniName = m_KeeperAniName[keeperAniIdx];

		BriredorDebug.Log("StartAni >>> aniName >>" + aniName);

		BriredorDebug.Log("StartAni >>> m_KeeperStartIndex >>" + m_KeeperStartIndex);

		// 골키퍼 그물 활성화하고 애니메이션
		m_KeeperAni[m_KeeperStartIndex].GetComponent<Animation>().Play(aniName);

		aniName = m_KeeperHeadAniName[keeperAniIdx];
		
		BriredorDebug.Log("StartAni >>> m_KeeperHeadName >>" + aniName);
		
		m_KeeperHeadAni[m_KeeperIndex].GetComponent<Animation>().Play(aniName);

		// 공 맞은 모양 활성화
		m_KeeperAni[m_KeeperStartIndex + (m_SelectIndex + 1)].SetActive(true);
		// Index from Slot_Utils.GetExcludeRandom, called with the chosen slot and the range 0 to
		// m_BallCollect.Length; it is used only on a miss.
		int collectIdx = Slot_Utils.Instance.GetExcludeRandom(m_SelectIndex, 0, m_BallCollect.Length);

		// m_SelectCount - 1 is this pick's stage because ProcessGame has already incremented the
		// counter.
		if (m_Hit[m_SelectCount - 1])
		{
			m_BallSuccess[m_SelectIndex].SetActive(true);
		}
		else
		{
			// 모아치기 공 역방향 선택
			m_BallCollect[collectIdx].SetActive(true);

			// 모아치기 공 방향에 따라 그림자도 활성화
			if(collectIdx < m_BallCollect.Length)
			{
				m_BallCollectShadow[collectIdx].SetActive(true);
			}

			// 방향별 배경 연출
			if(collectIdx == 0 || collectIdx == 1)
			{
				m_BGAni[0].GetComponent<Animation>().Play();
			}
			else if(collectIdx == 2 || collectIdx == 3)
			{
				m_BGAni[1].GetComponent<Animation>().Play();
			}
			else if(collectIdx == 4)
			{
				m_BGAni[2].GetComponent<Animation>().Play();
			}
		}
		
		yield return new WaitForSeconds(2f);

		if (m_Hit[m_SelectCount - 1])
		{
			// 5. [Success] or [Fail] 슬롯 결과 다이얼로그 문구 노출
			SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Success, 
			                           "BonusStage", 
			                           float.MaxValue, 
			                           float.MaxValue);

			m_ResultText[1].SetActive(true);

			// [+n] 슬롯 결과 다이얼로그 점수 노출
			m_ResultScore.SetActive(true);
			m_ResultScore.GetComponent<NewDigitalNumber>().InitNumber(m_EarnedScore[m_SelectCount - 1]);

			yield return new WaitForSeconds(1f);

			// The running total changes only after the one-second score popup.
			m_Score += m_EarnedScore[m_SelectCount - 1];
			m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

			// 그 다음 스테이지 초기화(1.5초 후에)
			StartCoroutine("StartInit", 1.5f);
		}
		else
		{
			// 4. 슬롯 Fail 효과음 노출
			SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Fail, 
			                           "BonusStage", 
			                           float.MaxValue, 
			                           float.MaxValue);
			// A miss schedules no StartInit, so the buttons stay hidden or without a collider, as
			// ProcessGame left them.
			m_ResultText[0].SetActive(true);
		}
	}

	/// <summary>
	/// Called from a touch handler after m_TouchIndex is set. It only prepares state, and
	/// FixedUpdate picks it up through m_State = 1 and m_bSelect.
	/// </summary>
	void ProcessGame()
	{
		// 버튼 선택 시 다른 버튼은 비활성
		for(int i = 0; i < m_Button.Length; i ++)
		{
			if(i != m_TouchIndex)
			{
				m_Button[i].SetActive(false);
			}
			else
			{
				m_Button[i].GetComponent<BoxCollider>().enabled = false;
				m_ButtonShader[i].SetActive(false); // 버튼을 누르면 버튼 그림자가 사라짐
			}
		}
		
		
		// 터치한 버튼에 따라서 골키퍼가 다른 방향에 볼을 떨어트림
		m_State = 1;
		m_bSelect = true;

		if(m_TouchIndex == 0)
		{
			// Random.Range with int arguments excludes its maximum, so this yields 0 or 1.
			m_SelectIndex = UnityEngine.Random.Range(0, 2);
		}
		else if(m_TouchIndex == 1)
		{
			m_SelectIndex = UnityEngine.Random.Range(2, 4);
		}
		else if(m_TouchIndex == 2)
		{
			m_SelectIndex = 4;
		}

		// Incremented last so StartAni and FixedUpdate see a count that includes this pick.
		m_SelectCount++;
	}

	IEnumerator GameOver(float delay)
	{
		// 몇 초 대기
		yield return new WaitForSeconds(delay);

		gameObject.SetActive(false);
		// The round is hidden before the result goes to
		// BonusGameController.Instance.m_BonusGameScript.
		BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
	}

	/// <summary>
	/// Left, right and center taps map to m_TouchIndex 0, 1 and 2, and each is ignored once the
	/// round is over.
	/// </summary>
	public void TouchEvent_Left()
	{
		if(m_bTouchWait || m_BGameOver) return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusStage", 
		                           float.MaxValue, 
		                           float.MaxValue);

		m_TouchIndex = 0;
		ProcessGame();
	}

	public void TouchEvent_Right()
	{
		if(m_bTouchWait || m_BGameOver) return;

		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusStage", 
		                           float.MaxValue, 
		                           float.MaxValue);
		
		m_TouchIndex = 1;
		ProcessGame();
	}

	public void TouchEvent_Center()
	{
		if(m_bTouchWait || m_BGameOver) return;
		
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusStage", 
		                           float.MaxValue, 
		                           float.MaxValue);
		
		m_TouchIndex = 2;
		ProcessGame();
	}
}
