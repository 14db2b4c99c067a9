using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drink pick round: each touched button is hidden and plays the next server stage; a miss ends the
/// round.
/// </summary>
public class BonusGame7 : MonoBehaviour
{
	private int m_State;
	public GameObject[] m_Button;
	public Animation m_ManAnimation;
	public string[] m_ManAniName;			// Animation 이름 저장 배열
	public GameObject[] m_Beer;
	public GameObject m_ScoreAni;
	public GameObject m_TotalWineNum;
	public float m_ManDrinkDuration;		// 남자가 술을 마시는 시간
	public float m_DelayTimeDrinkResult;	// 성공일 때, Score 출력하는 시간(남자가 술을 마시기 시작한 뒤)
	public float m_DelayTimeManScore;		// 남자가 술을 마시는 도중(술을 꺼낸 뒤) Score Animation 실행
	
	private int m_PickCount;				// 선택할수있는 횟수 (보상갯수);
	private bool m_bSelect;					// 다음 프로세스를 시작하게한다.
	private int m_SelectCount;				// 선택한 횟수 (보상의 지급횟수)
	private double[] m_EarnedScore;			// 보너스로 획득가능한 점수 (서버에서 내려옴)
	private int[] m_IconIndex;				// 표준 점수표에 맞게 넣어준 인덱스
	private bool[] m_Hit;					// 상 하 구분을 하기위한 배열
	private bool m_bTouchWait;				// 터치를 하면 더이상 하지 못하게함.
	private bool m_BGameOver;				// 게임오버가 됐을때
	private double m_Score;					// 메뉴판의 획득 점수
	private int m_TouchIndex = -1;			// 메뉴판의 터치 인덱스

	/// <summary>
	/// 초기화
	/// </summary>
	public void Initionalize()
	{
		BriredorDebug.Log("Bonus Initionalize");

		for(int i = 0; i < m_Button.Length; i++)
		{
			m_Button[i].SetActive(true);
		}
		
		m_ManAnimation.Play(m_ManAniName[0]);

		// Rewinds every clip so a replay of the round starts each animation from the beginning.
		for(int i = 0; i < m_ManAniName.Length; i++)
		{
			m_ManAnimation[m_ManAniName[i]].time = 0;
			m_ManAnimation[m_ManAniName[i]].normalizedTime = 0;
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
				// Zero-score stages use m_PickCount as the icon index, one past the last stage
				// index.
				m_IconIndex[i] = m_PickCount;									// 보상 아이템이 0원일때 배열 끝에 있는 아이콘의 인덱스를 적용.
			}
			else
			{
				m_IconIndex[i] = listStandardScore.IndexOf((int)m_EarnedScore[i]);					// 점수표에서 해당 점수를 받을 수 있는 아이콘을 인덱스 반환해서 넣음
			}
			BriredorDebug.Log("m_IconIndex >>> " + m_IconIndex[i]);
		}
		
		BriredorDebug.Log ("data.EarnedMoney >> " + bonusData.EarnedMoney);
	}

	private IEnumerator StartAni()
	{
		// m_TouchIndex picks the button and beer object, so both arrays need at least five entries
		// for buttons 1 to 5.
		m_Button[m_TouchIndex].SetActive(false);
		
		if(m_Hit[m_SelectCount - 1])
		{
			m_ManAnimation.Play(m_ManAniName[1]);
			SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_Success, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero );
		}
		else
		{
			m_ManAnimation.Play(m_ManAniName[2]);
			SoundManager.PlayCappedSFX( BonusGameSound.Instance.m_Fail, "BonusStage", float.MaxValue, float.MaxValue, Vector3.zero );
		}
		
		m_Beer[m_TouchIndex].SetActive(true);
		
		yield return new WaitForSeconds(m_DelayTimeDrinkResult);

		if(m_Hit[m_SelectCount - 1])
		{
			m_ScoreAni.GetComponent<NewDigitalNumber>().InitNumber(m_EarnedScore[m_SelectCount - 1]);
		}
		else
		{
			// 술 주인공 애니메이션이 다 재생될 때까지 기다린 뒤에, 게임 종료 코드 실행.
			StartCoroutine(GameOver(m_ManDrinkDuration - m_DelayTimeDrinkResult));
		}

		m_Beer[m_TouchIndex].SetActive(false);

		yield return new WaitForSeconds(m_DelayTimeManScore);

		m_ScoreAni.GetComponent<NewDigitalNumber>().DestroyNum();

		// A miss still adds its earned score to the total, since the round continues here until
		// GameOver fires.
		m_Score += m_EarnedScore[m_SelectCount - 1];

		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

		// The last stage ends the round immediately even when it was a hit.
		if(m_SelectCount == m_PickCount && m_BGameOver == false)
		{
			StartCoroutine(GameOver(0f));
		}
		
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
		
		// StartAni reads m_SelectCount - 1, so this must run before the coroutine starts.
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
