using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Reel spin bonus round: each spin is pre-decided as win or lose from the server stage list, and
/// the shown total only ever adds server scores.
/// </summary>
public class BonusGame5_2 : MonoBehaviour
{
	private int m_State;
	public GameObject m_SpinButton;
	public GameObject[] m_ScoreBoard;
	public GameObject[] m_ReelIcon;
	public GameObject m_SpinCount;
	public GameObject m_TotalWineNum;
	public float m_AniDuration;
	public float m_TouchWaitDuration;
	private int m_PlaySpinCnt;				// 게임횟수
	private int m_CurSpinCnt;				// 현재 게임횟수
	private int m_PlayWinCnt;				// 이길수있는 횟수

	private int m_PickCount;				// 이벤트 갯수 (보상전체)
	private bool m_bSelect;				// 다음 프로세스를 시작하게됨
	private int m_SpinRunCount;				// 스핀 총 회수
	private int m_SpinWinCount;				// 스핀 성능회수
	private int[] m_WinIconIndex;			// 이기는 아이콘 표시
	private double[] m_EarnedScore;			// 이기는 아이콘 가격
	private bool[] m_Hit;					// 이겼는지?
	private bool m_bTouchWait;				// 터치를 기다림.
	private bool m_bGameOver;
	private double m_Score;
	private bool[] m_bSpinWin;				// 이기는 스핀
	private int[] m_WinRandIndex;
	private int[] m_WinIndex;



	/// <summary>
	/// 초기화
	/// </summary>
	void Initionalize(int spinCount)
	{
		BriredorDebug.Log("Bonus Initionalize");
		m_State = 0;
		// m_PlaySpinCnt counts down once per spin; reaching 0 is what ends the round after the
		// last spin's animation.
		m_PlaySpinCnt = spinCount;			// 게임 횟수.. 
		m_bSelect = false;
		m_SpinRunCount = 0;
		m_bTouchWait = false;
		m_bGameOver = false;
		m_Score = 0;
		m_SpinWinCount = 0;
		m_CurSpinCnt = 0;
		m_PlayWinCnt = 0;

		// 스핀버튼을 활성화 시킨다.
		m_SpinButton.GetComponent<BoxCollider>().enabled = true;
		// 게임수를 배팅수로 채운다.
		m_SpinCount.GetComponent<NewDigitalNumber>().InitNumber(spinCount);
		// 총 보상액 초기화
		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		StartGame();
	}

	/// <summary>
	/// 고정Frame 마다 반복.
	/// </summary>
	void FixedUpdate()
	{
		if (m_bSelect == false)
			return;
		
		// State 1 starts one spin animation and parks at 2 so the coroutine runs only once; 3
		// schedules game over the same way.
		switch(m_State)
		{
		case 0:
			break; 

		case 1:
			StartCoroutine(StartAni());
			m_State = 2;
			break;


		case 2:
			break;

		case 3:
			StartCoroutine(GameOver(3.5f));
			m_State = 2;
			break;
		}
	}

	/// <summary>
	/// 게임을 시작한다.
	/// </summary>
	private void StartGame()
	{
		int i = 0;

		MiniGamePlayEntity bonusData = BonusGameController.m_BonusData;					// 보너스 Data (이벤트 시작종료 Data)
		List<StageEntity> arStage = bonusData.ListStage;								// Stage 데이타 (단계?) 한개짜리.. 메뉴 하나마다..
		List<int> listStandardScore = bonusData.ListStandardScore;	

		// 스핀을 돌렸을때 승리하는 스핀을 계산한다.
		m_bSpinWin = new bool[m_PlaySpinCnt];
		for (i = 0; i < m_bSpinWin.Length; i++)
			m_bSpinWin[i] = false;

		// A shuffled list of spin positions; its first (stage count - 1) entries pick which spins
		// win, so the stage count must not exceed spin count + 1.
		m_WinRandIndex = Slot_Utils.Instance.GetRendomSuffle(0, m_PlaySpinCnt);
		
		// 점수표에 점수를 최입력한다.
		for (i = 0; i < listStandardScore.Count; i++)
		{
			double score = listStandardScore[i];			// 표준 점수 (9개의 아이콘에 들어가는 점수..)
			m_ScoreBoard[i].GetComponent<NewDigitalNumber>().InitNumber(score);
		}

		// 가변값을 셋팅해 놓는다.
		m_PickCount = arStage.Count;									// 이벤트 갯수 (보상전체)
		// One fewer winning spin than stages, e.g. 4 stages with 10 spins gives 3 winning spin
		// indexes out of 0..9.
		m_WinIndex = new int[m_PickCount - 1];
		for (i = 0; i < m_PickCount - 1; i++)
		{
			m_WinIndex[i] = m_WinRandIndex[i];
			m_bSpinWin[m_WinIndex[i]] = true;
		}
		// Sorted so winning spins are matched to m_WinIconIndex in spin order.
		System.Array.Sort(m_WinIndex);
		
		m_EarnedScore = new double[m_PickCount];
		m_Hit = new bool[m_PickCount];
		for (i = 0; i < m_PickCount; i++)
		{
			StageEntity item = arStage[i];
			
			List<double> arScore = item.Scores;								// 점수 리스트
			List<bool> arHit = item.Hits;									// Hit 리스트 (true false)
			
			m_EarnedScore[i] = arScore[0];
			m_Hit[i] = arHit[0];
			if(m_Hit[i])
				m_PlayWinCnt++;
				
			BriredorDebug.Log("m_EarnedScore >>> " + m_EarnedScore[i]);
		}
		
		BriredorDebug.Log ("data.EarnedMoney >> " + bonusData.EarnedMoney);		// 따고 있는 전체 보상액.
		BriredorDebug.Log ("m_PlayWinCnt >> " + m_PlayWinCnt);		// 이길수있는 회수

		// Sized one past the win count; an earned score not found in the standard table leaves its
		// entry at 0.
		m_WinIconIndex = new int[m_PlayWinCnt + 1];										
		for(int iconIdx=0; iconIdx < m_PlayWinCnt; iconIdx++)
		{
			// 나온 아이콘이 표준에서 몇번째에 있으면, 그 아이콘은 그 idx를 가지고 있는다.
			for(int idxScore=0; idxScore < listStandardScore.Count; idxScore++)
			{
				double st_scr = listStandardScore[idxScore];
				BriredorDebug.Log("iii <<<>" + iconIdx);
				if(m_EarnedScore[iconIdx] == st_scr)
				{
					m_WinIconIndex[iconIdx] = idxScore;
					BriredorDebug.Log("iiiiiiiiiiiiiiiiiiiiii m_WinIconIndex[iconIdx]>" + m_WinIconIndex[iconIdx]);
				}
			}
		}
			

		// 9개의 슬롯에 랜덤하게 아이콘을 뿌려댄다.
		for (i = 0; i < m_ReelIcon.Length; i++)
		{
			// Upper bound is exclusive, so the initial icons use sprites 1 to 5.
			int res = Random.Range (1, 6);		// 아이템 아이콘SR ~ C 까지.. 		
			m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSelectSprite", res);
			m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSprite");
		}		
	}

	private IEnumerator StartAni()
	{
		int i = 0;
		int idx = 0;

		for (i = 0; i < m_ReelIcon.Length; i++)
		{
			yield return new WaitForSeconds(m_AniDuration);
			m_ReelIcon[i].GetComponent<Animation>().Play();
		}

		// Fail Sound
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_Fail, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero );

		yield return new WaitForSeconds(m_TouchWaitDuration);
		m_bSelect = false;

		// m_SpinRunCount was already advanced in TouchEvnet_Spin, so minus one is the spin just
		// shown.
		idx = m_SpinRunCount - 1;
		if (m_bSpinWin[idx] == true)
		{
			// m_SpinWinCount was already advanced for a winning spin, so minus one is this win's
			// earned score.
			m_Score += m_EarnedScore[m_SpinWinCount - 1];
			m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);
			yield return new WaitForSeconds(1f);
		}

		m_bTouchWait = false;
		m_SpinButton.GetComponent<BoxCollider>().enabled = true;
		
		BriredorDebug.Log("GameOVer Check>>>>" + m_PlaySpinCnt);
		// Checked only after the animation so the last spin's score is shown before game over
		// starts.
		if(m_PlaySpinCnt == 0)
		{
			m_State = 3;
			m_bSelect = true;
		}
		
		yield break;
	}
	
	
	/// <summary>
	/// 게임종료
	/// </summary>
	private IEnumerator GameOver(float delay)
	{
		m_bGameOver = true;
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
		BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
		yield break;
	}

	/// <summary>
	/// 승리하는 Reel 셋팅
	/// </summary>
	private void SetWinSpin(int index)
	{
		int otherIdx = 0;


		// Icon index 0 draws the first two reels as sprite 1 and the rest as one random sprite
		// from 2 to 5; any other index fills every reel with that sprite.
		if (index == 0)
		{
			otherIdx = Random.Range(2, 6);
		}

		for(int i = 0; i < m_ReelIcon.Length; i++)
		{
			if(index == 0)
			{
				if(i == 0 || i == 1)
				{
					m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSelectSprite", 1);
				}
				else
				{
					m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSelectSprite", otherIdx);
				}
			}
			else
			{
				m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSelectSprite", index);
			}
		}
	}

	/// <summary>
	/// 승리하지 못하는 Reel 셋팅
	/// </summary>
	private void SetLoseSpin()
	{
		// A shuffle of 0..4 shifted to sprites 1..5, so each reel differs; this needs at most 5
		// reels.
		int[] randIndex = Slot_Utils.Instance.GetRendomSuffle(0, 5);
		for (int i = 0; i < m_ReelIcon.Length; i++)
		{
			m_ReelIcon[i].GetComponent<AnimationSpriteChange>().SendMessage("SetSelectSprite", randIndex[i] + 1);
		}
	}


	
	/// <summary>
	/// 터치에 이벤트를 초기화 한다.
	/// </summary>
	private void TouchInit()
	{
		m_State = 1;
		m_bSelect = true;
		m_bTouchWait = true;
		m_SpinButton.GetComponent<BoxCollider>().enabled = false;
	}

	/////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// 버튼 이벤트 스핀을 돌린다.
	/// </summary>
	public void TouchEvnet_Spin()
	{
		if (m_bTouchWait == true || m_bGameOver == true)
			return;
		
		TouchInit();

		// Decremented before the win check; the displayed count is the spins left after this one.
		m_PlaySpinCnt--;
		m_SpinCount.GetComponent<NewDigitalNumber>().SetNumber(m_PlaySpinCnt.ToString());


		// 보상받을때까지 돌아간다.
		for (int i = 0; i < m_WinIndex.Length; i++)
		{
			// A spin wins when its run index matches one of the sorted winning indexes.
			if (m_WinIndex[i] == m_SpinRunCount)
			{
				SetWinSpin(m_WinIconIndex[m_SpinWinCount]);
				m_SpinWinCount++;
				m_SpinRunCount++;
				
				return;
			}
		}

		SetLoseSpin();
		m_SpinRunCount++;
	}	
}
