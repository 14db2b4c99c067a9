using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu pick round: each pick reveals the next server stage in order, not one tied to the touched
/// button.
/// </summary>
public class BonusGame6 : MonoBehaviour
{
	private int m_State;
	public Animation m_SelectFrame;
	public string[] m_SelectAniName;		// Animation 이름 저장 배열
	public GameObject[] m_Button;
	public Animation m_ViewFrame;
	public string[] m_ViewAniName;			// Animation 이름 저장 배열
	public GameObject[] m_ScoreAni;
	public GameObject m_Player;
	public GameObject m_TotalWineNum;
	public float m_FrameAniDuration;		// 메뉴판 Animation 재생 시간
	public float m_PlayerAniDuration;		// 플레이어 Animation 재생 시간
	public float m_BallAniDuration;			// ScoreAni Animation 재생 시간
	
	private int m_PickCount;				// 선택할수있는 횟수 (보상갯수)
	private bool m_bSelect;					// 다음 프로세스를 시작하게한다.
	private int m_SelectCount;				// 선택한 횟수 (보상의 지급횟수)
	private double[] m_EarnedScore;			// 보너스로 획득가능한 점수 (서버에서 내려옴)
	private int[] m_IconIndex;				// 획득한 점수를 표시하는 아이콘의 인덱스
	private bool[] m_Hit;					// 상 하 구분을 하기위한 배열
	private bool m_bTouchWait;				// 터치를 하면 더이상 하지 못하게함.
	private bool m_BGameOver;				// 게임오버가 됐을때
	private double m_Score;					// 메뉴판의 획득 점수
	private int m_TouchIndex = -1;			// 메뉴판의 터치 인덱스


	/// <summary>
	/// 초기화
	/// </summary>
	private void Initionalize()
	{
		BriredorDebug.Log("Bonus Initionalize");
		
		// m_ScoreAni 들을 다 끈다.
		m_Player.SetActive(false);
		for(int i = 0; i < m_ScoreAni.Length; i++)
		{
			m_ScoreAni[i].SetActive(false);
		}
		
		// Clip 1 is also replayed after each pick to return the menu to its idle state.
		m_SelectFrame.Play(m_SelectAniName[1]);
		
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
	/// 고정Frame 마다 반복.
	/// </summary>
	void FixedUpdate()
	{			
		if (m_bSelect == false)
			return;
		
		switch(m_State)
		{
		case 0:
			break; 
			
		case 1:
			StartCoroutine(StartAni());
			m_State = 2;
			break;

		// State 2 clears m_bSelect so FixedUpdate stops dispatching until the next pick sets state
		// 1 again.
		case 2:
			m_bSelect = false;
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
		
		List<StageEntity> arStage = bonusData.ListStage;					// Stage 데이타 (단계?) 한개짜리.. 메뉴 하나마다..
		List<int> listStandardScore = bonusData.ListStandardScore;				// 점수 정보 (표준, 들어간 메뉴의 갯수만큼..)
		
		// 가변값을 셋팅해 놓는다.
		m_PickCount = arStage.Count;
		m_EarnedScore = new double[m_PickCount];
		m_IconIndex = new int[m_PickCount];									// 서버에 적용할 아이콘 인덱스
		m_Hit = new bool[m_PickCount];
		BriredorDebug.Log("m_PickCount >>> " + m_PickCount);

		for (i = 0; i < m_PickCount; i++)
		{
			StageEntity item = arStage[i];
			
			List<double> arScore = item.Scores;								// 점수 리스트
			List<bool> arHit = item.Hits;									// Hit 리스트 (true false)
			
			m_EarnedScore[i] = arScore[0];									// 보상점수에 리턴받은 점수를 적용
			m_Hit[i] = arHit[0];											// 이겼는지 셋팅 
			BriredorDebug.Log("m_EarnedScore >>> " + m_EarnedScore[i]);
			
			if(m_EarnedScore[i] == 0)
			{
				// Zero-score picks use the controller's play count as the icon index, which must
				// be a valid m_ScoreAni slot.
				m_IconIndex[i] = BonusGameController.Instance.m_PlayCount;		// 보상 아이템이 0원일때 배열 끝에 있는 아이콘의 인덱스를 적용.
			}
			else
			{
				// IndexOf on the int-cast score; a score absent from the table yields -1 and an
				// out of range icon index.
				m_IconIndex[i] = listStandardScore.IndexOf((int)m_EarnedScore[i]);	// 점수표에서 해당 점수를 받을 수 있는 아이콘을 인덱스 반환해서 넣음
			}
			BriredorDebug.Log("m_IconIndex >>> " + m_IconIndex[i]);
		}
		
		BriredorDebug.Log ("data.EarnedMoney >> " + bonusData.EarnedMoney);
	}

	private IEnumerator StartAni()
	{
		yield return new WaitForSeconds(m_FrameAniDuration);

		m_Player.SetActive(true);
		
		yield return new WaitForSeconds(m_PlayerAniDuration);
		
		m_ViewFrame.Play(m_ViewAniName[0]);
		
		yield return new WaitForSeconds(m_FrameAniDuration);
		
		// 선택된 아이템만 등장꽝!
		m_ScoreAni[m_IconIndex[m_SelectCount - 1]].SetActive(true);
		
		yield return new WaitForSeconds(m_BallAniDuration);
		
		m_Score += m_EarnedScore[m_SelectCount - 1];
		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		if(m_Hit[m_SelectCount - 1])
		{
			// Success Sound
			SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_Success, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero );
		}
		else
		{
			// Fail Sound
			SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_Fail, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero );
		}
		
		yield return new WaitForSeconds(m_FrameAniDuration);
		
		m_Player.SetActive(false);
		m_ViewFrame.Play(m_ViewAniName[1]);

		m_ScoreAni[m_IconIndex[m_SelectCount - 1]].SetActive(false);
		
		yield return new WaitForSeconds(m_FrameAniDuration);
		
		// Touch is re-enabled only after the full reveal sequence, so picks cannot overlap.
		m_bTouchWait = false;

		m_SelectFrame.Play(m_SelectAniName[1]);

		// After the last stage the game ends; m_BGameOver then blocks further button touches.
		if(m_SelectCount == m_PickCount)
		{
			
			StartCoroutine(GameOver(1f));
		}
		
		yield break;
	}

	private IEnumerator SuccessAnimation()
	{
		yield return new WaitForSeconds(0f);
		m_bTouchWait = false;
		yield break;
	}
	
	private IEnumerator CollectAnimation()
	{
		yield return new WaitForSeconds(0f);
		m_bTouchWait = false;
		yield break;
	}
	
	/// <summary>
	/// 클락킹!!!~
	/// </summary>
	private void ProcessGame()
	{
		m_bTouchWait = true;
		m_State = 1;
		m_bSelect = true;
		m_SelectFrame.Play(m_SelectAniName[0]);

		// Incremented before StartAni runs, which is why the coroutine reads index m_SelectCount -
		// 1.
		m_SelectCount++;
	}
	
	/// <summary>
	/// 게임종료
	/// </summary>
	private IEnumerator GameOver(float delay)
	{
		m_BGameOver = true;
		yield return new WaitForSeconds(delay);

		BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
		
		yield break;
	}
	
	/////////////////////////////////////////////////////////////////////////////////	
	
	/// <summary>
	/// 버튼 이벤트 (1)
	/// </summary>
	public void TouchEvent_Button1()
	{
		if (m_bTouchWait == true || m_BGameOver == true)
			return;
		
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero );

		m_TouchIndex = 0;
			
		ProcessGame();
	}
	
	/// <summary>
	/// 버튼 이벤트 (2)
	/// </summary>
	public void TouchEvent_Button2()
	{
		if (m_bTouchWait == true || m_BGameOver == true)
			return;
		
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero );
		m_TouchIndex = 1;

		ProcessGame();
	}
	
	/// <summary>
	/// 버튼 이벤트 (3)
	/// </summary>
	public void TouchEvent_Button3()
	{
		if (m_bTouchWait == true || m_BGameOver == true)
			return;
		
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero );
		m_TouchIndex = 2;

		ProcessGame();
	}
	
	/// <summary>
	/// 버튼 이벤트 (4)
	/// </summary>
	public void TouchEvent_Button4()
	{
		if (m_bTouchWait == true || m_BGameOver == true)
			return;
		
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero );
		m_TouchIndex = 3;

		ProcessGame();
	}
	
	/// <summary>
	/// 버튼 이벤트 (5)
	/// </summary>
	public void TouchEvent_Button5()
	{
		if (m_bTouchWait == true || m_BGameOver == true)
			return;
		
		SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero );
		m_TouchIndex = 4;
		ProcessGame();

	}
}
