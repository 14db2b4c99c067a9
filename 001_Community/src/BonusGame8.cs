using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Firecracker round: every button press, on release of a single touch, fires the next server stage;
/// one press after the last stage plays the collect animation.
/// </summary>
public class BonusGame8 : MonoBehaviour 
{
	private int m_State;
	public GameObject m_ScoreNum;
	public GameObject m_TotalWineNum;
	
	private int m_PickCount;				// 선택할수있는 횟수 (보상갯수);
	private bool m_bSelect;					// 다음 프로세스를 시작하게한다.
	private int m_SelectCount;				// 선택한 횟수 (보상의 지급횟수)
	private double[] m_EarnedScore;			// 보너스로 획득가능한 점수 (서버에서 내려옴)
	private int[] m_IconIndex;				// 표준 점수표에 맞게 넣어준 인덱스
	private bool[] m_Hit;					// 상 하 구분을 하기위한 배열
	private bool m_BGameOver;				// 게임오버가 됐을때
	private double m_Score;					// 메뉴판의 획득 점수
	
	public Animation m_Animation;			// Animation Component
	private string[] m_AniName;				// Animation 이름 저장 배열
	
	public float m_DelayTimeEffect;
	public float m_DelayTimeScore;

	private enum AniType
	{
		Intro,
		Ready,
		Pull,
		Pull_Loop,
		Fire,
		Collect
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public void Initionalize()
	{
		BriredorDebug.Log("Bonus Initionalize");
		m_PickCount = 0;
		m_bSelect = false;
		m_SelectCount = 0;
		m_BGameOver = false;
		m_Score = 0;

		m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);
		
		// StartGame sets m_bSelect to true, but clip names are filled in only afterwards, before
		// any Update can run.
		StartGame();

		// Animation List를 받아온다.
		int aniListIdx = 0;
		Animation tempAni = this.gameObject.GetComponent<Animation>();
		m_AniName = new string[tempAni.GetClipCount()];
		// Clip names are taken in the Animation component's order, which must match the AniType
		// enum order.
		foreach(AnimationState anim in tempAni)
		{
			m_AniName[aniListIdx] = anim.name;
			BriredorDebug.Log("m_AniName[idx] >" + m_AniName[aniListIdx]);
			aniListIdx++;
		}
	}

	private void Update()
	{
		if(m_bSelect == true)
		{
			// Only a single-finger touch counts; the release after a button press starts the
			// animation and m_bSelect blocks repeats until it finishes.
			if(Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);

				switch(touch.phase)
				{
					case TouchPhase.Ended:
					if(m_State != 1)
						break;
					m_State = 0;
					m_bSelect = false;
					StartCoroutine(StartAni());
					break;
				}
			}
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
		m_IconIndex = new int[m_PickCount];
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
				m_IconIndex[i] = m_PickCount;									// 보상 아이템이 0원일때 배열 끝에 있는 아이콘의 인덱스를 적용.
			}
			else
			{
				m_IconIndex[i] = listStandardScore.IndexOf((int)m_EarnedScore[i]);					// 점수표에서 해당 점수를 받을 수 있는 아이콘을 인덱스 반환해서 넣음
			}
			BriredorDebug.Log("m_IconIndex >>> " + m_IconIndex[i]);
		}
		
		BriredorDebug.Log ("data.EarnedMoney >> " + bonusData.EarnedMoney);

		// 클릭을 허용함.
		m_bSelect = true;
	}
	
	private IEnumerator StartAni()
	{
		// Reached after the button has advanced m_SelectCount, so the collect branch can follow only a
		// touch past the final stage.
		if(m_SelectCount > m_PickCount)
		{
			// 모든 Count를 센 뒤 마지막 애니메이션을 보여줌.
			m_bSelect = false;
			MethodExtension.FindChildGameObject(this.gameObject, "fireCracker").GetComponent<UIButton>().enabled = false;
			m_Animation.Play(m_AniName[(int)AniType.Collect]);
			
			yield return new WaitForSeconds(m_DelayTimeEffect);			
			
			StartCoroutine(GameOver(m_DelayTimeScore));
		}
		else
		{
			m_Animation.Play(m_AniName[(int)AniType.Fire]);
			
			yield return new WaitForSeconds(m_DelayTimeEffect);

			BriredorDebug.Log("m_EarnedScore : " + m_EarnedScore.Length);
			foreach(double score in m_EarnedScore)
			{
				BriredorDebug.Log(score);
			}
			BriredorDebug.Log("m_SelectCount : " + m_SelectCount);
			
			m_ScoreNum.GetComponent<NewDigitalNumber>().InitNumber(m_EarnedScore[m_SelectCount - 1]);
			m_ScoreNum.SetActive(true);
			
			yield return new WaitForSeconds(m_DelayTimeScore);
			
			m_ScoreNum.SetActive(false);
			m_ScoreNum.GetComponent<NewDigitalNumber>().DestroyNum();
			
			m_Score += m_EarnedScore[m_SelectCount - 1];
			m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

			// Re-arms touch input for the next firecracker only after the score has been added.
			m_bSelect = true;
		}

		m_Animation.Play(m_AniName[(int)AniType.Ready]);
		
		yield break;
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
	/// 버튼 이벤트 
	/// </summary>
	public void TouchEvent_Button()
	{
		BriredorDebug.Log("TouchEvent_Button");

		BriredorDebug.Log("m_bSelect:" + m_bSelect);
		BriredorDebug.Log("m_BGameOver:" + m_BGameOver);
		if (m_bSelect == false)
			return;

		if (m_BGameOver == true)
			return;
		
		m_State = 1;
		BriredorDebug.Log(" before m_SelectCount : " + m_SelectCount);
		// This counter is also advanced by the button, while Update starts the animation on touch
		// release.
		m_SelectCount++;		
		m_bSelect = true;

		m_Animation.Play(m_AniName[(int)AniType.Pull]);
	}

}
