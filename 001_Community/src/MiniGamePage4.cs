/*
 * Drives a four-stage dress-up bonus round from a server reply. RecvBonusGamePlay looks up the
 * stage objects, parses the JSON into per-stage scores and hit flags, and replaces duplicate
 * scores. It then records the winnings and calls StartMiniGame, which resets stage 1 and the model
 * and pushes each stage's values through SetFindStageText. After the rule screen is clicked,
 * FixedUpdate polls the active stage script's mState and switches to the next stage object when it
 * finishes. The bag stage's hit decides whether the hat stage or the result screen follows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGamePage4 : MonoBehaviour
{
	// 전체 흐름 컨트롤용 Enum변수
	enum e_MiniGame4State
	{
		None = 0,
		GameRule,
		SelDress,
		SelShoes,
		SelBag,
		SelHat,
		SelResult,
	}

	// 미니게임들
	public UnityEngine.GameObject mGameRule;
	
	public Transform mStage1;
	public Transform mStage2;
	public Transform mStage3;
	public Transform mStage4;
	
	public GameObject mResult;
	
	public Transform mModel;
	
	public AudioSource mBtnSound;

	public MainFadeInOut mMainFadeInOut;

	// 5개의 오브젝트 상태 정보
	CurrentResult1[] mCurrentResult1 = new CurrentResult1[5];

	double mID = 6;

	/// <summary>
	/// Filled from earned_money in the reply, shown on the result page and divided by the score sum
	/// for the result formula.
	/// </summary>
	[System.NonSerialized]
	public double mEarnedMoney;
	
	public int nBonusTilesNumber;

	// 전체 미니게임 BGM
	public AudioSource MiniGameBGM;
	
	// 전체 미니게임의 상태를 담고있는 변수
	e_MiniGame4State mState;
	
	// 기준점수 정보 리스트
	[UnityEngine.HideInInspector]
	public System.Collections.ArrayList standard_score_list;
	
	public int BetMoney;
	
	// 보너스 게임 칸의 숫자 정보
	List<int> BonusScoreList;
	
	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
		// GameRule does nothing here; leaving it depends on OnClickGameRule. ProcessResult is
		// empty, so the round stays on the result screen until OnClickBackToGame.
		switch (mState)
		{
		case e_MiniGame4State.None:
			break;
			// 시작버튼 눌렀을떄
		case e_MiniGame4State.GameRule:
			break;
		case e_MiniGame4State.SelDress:
			
			// 스테이지 1의 드레스
			ProcessSelectDress();
			break;
		case e_MiniGame4State.SelShoes:
			
			// 스테이지 2의 신발
			ProcessSelectShoes();
			break;
		case e_MiniGame4State.SelBag:
			
			// 스테이지 3의 가방
			ProcessSelectBag();
			break;
		case e_MiniGame4State.SelHat:
			
			// 스테이지 4의 모자
			ProcessSelectHat();
			break;
		case e_MiniGame4State.SelResult:
			ProcessResult();
			break;
		}
	}
	
	/// <summary>
	/// Must run before StartMiniGame. It allocates the five result slots and takes the stage,
	/// result and rule objects from the BonusGameController on the parent. RecvBonusGamePlay calls
	/// it first for that reason.
	/// </summary>
	public void MiniGamePageInit()
	{
		for(int nLoop = 0; nLoop < 5; nLoop++){
			mCurrentResult1[nLoop] = new CurrentResult1();
		}
		
		GameObject BonusController = gameObject.transform.parent.gameObject;
		
		if (BonusController == null)
		{
			BriredorDebug.LogError("MiniGamePage4::MiniGamePageInit() - Do not find BonusGameController.");
		}
		
		// Every init re-reads these references from the controller, replacing whatever the
		// inspector held.
		mStage1 = BonusController.GetComponent<BonusGameController>().GetStage1().transform;
		mStage2 = BonusController.GetComponent<BonusGameController>().GetStage2().transform;
		mStage3 = BonusController.GetComponent<BonusGameController>().GetStage3().transform;
		mStage4 = BonusController.GetComponent<BonusGameController>().GetStage4().transform;
		mResult = BonusController.GetComponent<BonusGameController>().GetResult();
		mGameRule = BonusController.GetComponent<BonusGameController>().GetGamerule();
	}
	
	/// <summary>
	/// Shows only the rule screen, resets the dress stage and the model, and fills every stage's
	/// values. It then hides the model until the rule screen is dismissed, and the state stays
	/// GameRule until OnClickGameRule.
	/// </summary>
	public void StartMiniGame(int nBet)
	{
		mGameRule.gameObject.SetActive(true);
		mStage1.gameObject.SetActive(false);
		mStage2.gameObject.SetActive(false);
		mStage3.gameObject.SetActive(false);
		mStage4.gameObject.SetActive(false);
		
		mResult.gameObject.SetActive(false);
		
		// Stage1의 상태를 STAGE_START로
		MiniGame4SelDress script 
			= mStage1.gameObject.GetComponent<MiniGame4SelDress>();
		
		script.StageStart();
		
		// Model의 상태를 START로
		
		MiniGame4Model modelScript =
			mModel.gameObject.GetComponent<MiniGame4Model>();
		
		modelScript.StageStart();
		
		// Must follow the parse, because it copies the result slots into the stage scripts and
		// then clears them.
		SetFindStageText(nBet);
		mModel.gameObject.SetActive(false);
		
		// 게임 규칙 화면부터 시작
		mState = e_MiniGame4State.GameRule;


		BriredorDebug.Log("MiniGame Init!");
	}
	
	public void OnClickGameRule()
	{
		// isClick turns later presses of the rule button into no-ops, so the flow is not pushed to
		// SelDress twice.
		if(isClick){
			return;
		}
		isClick = true;

		SoundManager.PlayCappedSFX("Slot_Bonus_Game_Confirm_Button", "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);

		mState = e_MiniGame4State.SelDress;

		mGameRule.gameObject.SetActive(false);
		mStage1.gameObject.SetActive(true);
		mModel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Expects a "minigame" object holding earned_money as a string, standard_score_list, and a
	/// stages array. Each stage entry has win, score and hit lists.
	/// </summary>
	public void RecvBonusGamePlay(string webText)
	{
		MiniGamePageInit();
		// 전달받은 JSON을 해석하여 옷 신발 ... 순으로
		// 리스트에 담기는 내용은 당첨금,스코어리스트
		
		// 전체 미니게임의 리스트
		BriredorDebug.Log("RecvBonusGamePlay");
		// The BGM plays only when an object named MiniGamePage4 exists in the scene.
		if (GameObject.Find("MiniGamePage4") != null)
		{
			SoundManager.PlayConnection("BonusGameBGM02", false, 0);
		}
		int nLoop2 = 0;
		
		// JSON 파싱
		System.Collections.Generic.Dictionary<string, object> dict = fastJSON.JSON.Instance.Parse(webText) as System.Collections.Generic.Dictionary<string, object>;
		
		int maxIndex;
		System.Collections.ArrayList tempList2; System.Collections.ArrayList tempList3;
		
		// 돈
		System.Collections.Generic.Dictionary<string, object> minigame = dict["minigame"] as System.Collections.Generic.Dictionary<string, object>;
		
		// mEarnedMoney
		mEarnedMoney = double.Parse(minigame["earned_money"] as string);
		
		// standard_score_list : 스코어가 중복될때 사용하는 예비 값
		standard_score_list = minigame["standard_score_list"] as System.Collections.ArrayList;
		// An integer copy of the standard list, used by CheckSameNumber. standard_score_list
		// itself feeds the decoy values in SetFindStageText.
		BonusScoreList = new List<int>();
		foreach (object score in standard_score_list)
		{
			BonusScoreList.Add(System.Convert.ToInt32(score));
		}
		
		// 스테이지마다 가지는 정보들
		tempList3 = minigame["stages"] as System.Collections.ArrayList;
		nLoop2 = 0;
		
		// Stage entries fill result slots in order into a five-slot array. Slot 4 is later read as
		// the hat stage's bonus.
		for (; nLoop2 < tempList3.Count;nLoop2++)
		{
			System.Collections.Generic.Dictionary<string, object> dict2 = tempList3[nLoop2] as System.Collections.Generic.Dictionary<string, object>;
			
			// win
			mCurrentResult1[nLoop2].mWin = System.Convert.ToBoolean(dict2["win"]);
			
			// score
			tempList2 = dict2["score"] as System.Collections.ArrayList;
			mCurrentResult1[nLoop2].mScoreCount = tempList2.Count;
			for (int nLoop3 = 0; nLoop3 < tempList2.Count; nLoop3++)
			{
				mCurrentResult1[nLoop2].mScore[nLoop3] = System.Convert.ToDouble(tempList2[nLoop3].ToString());
			}
			
			// The score count is kept before tempList2 is reused for hits, and it bounds the
			// duplicate check.
			maxIndex = tempList2.Count;
				
			// hit
			tempList2 = dict2["hit"] as System.Collections.ArrayList;
			mCurrentResult1[nLoop2].mHitCount = tempList2.Count;
			// Runs after all of this stage's scores are stored and before its hit flags are
			// copied.
			CheckSameNumber(tempList2.Count, nLoop2, maxIndex);
			for (int nLoop3 = 0; nLoop3 < tempList2.Count; nLoop3++)
			{
				mCurrentResult1[nLoop2].mHit[nLoop3] = System.Convert.ToBoolean(tempList2[nLoop3].ToString());
			}
		}
		
		// 당첨금 기록
		SlotGameManager.Instance.SetMiniGameMoney (mEarnedMoney);
		
		// 스테이지 이동하면서 플레이
		StartMiniGame (100);
		
		// Re-enables the rule screen's first child button once the round data is ready.
		mGameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled = true;
	}
	
	// 중복 값 확인하는 큰 함수
	void CheckSameNumber(int startindex, int index, int length)
	{
		// Compares every pair among the stage's first length scores. On the first equal pair it
		// replaces the later score with a random BonusScoreList entry and restarts the whole scan,
		// returning only after a pass finds no equal pair. Example: scores 30, 30, 50 with list
		// 10, 30, 50. Index 1 becomes 10 and the rescan passes, or it becomes 30 or 50 and the
		// scan runs again.
		for (int nLoop = 0; nLoop < length; nLoop++)
		{
			// Each score is compared only against the scores after it.
			for (int nLoop2 = nLoop + 1; nLoop2 < length; nLoop2++)
			{
				if (mCurrentResult1[index].mScore[nLoop] == mCurrentResult1[index].mScore[nLoop2])
				{
					// 동일한 숫자를 발견하더라도
					// "기준 점수 정보 리스트"의 숫자로 바꾸어주면
					// 중복된 점수를 다른 점수로 바꾸어준다.
					
					// 중복 숫자 탐지
					int nChangeNumber = BonusScoreList[Random.Range(0, BonusScoreList.Count)];
					
					mCurrentResult1[index].mScore[nLoop2] = nChangeNumber;
					
					CheckSameNumber(startindex, index, length);
					return;
				}
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Walks the stages in order while each first hit flag is true. Each reached stage gets its
	/// server score in mValue[0], four random standard scores in mValue[1] to mValue[4], and the
	/// hit flag, and its score joins the sum. A miss stops the walk, and every stopping branch
	/// clears the hat stage's bonus.
	/// </summary>
	void SetFindStageText(int nBet)
	{
		// Stays true only while every stage reached so far has hit.
		bool bFlag = true;
		
		// Scoreboard 애니메이션 2배를 위해 더블 추가
		double DressScore = 0;
		double ShoesScore = 0;
		double BagValue = 0;
		double HatScore = 0;
		
		// 1단계
		// 옷
		MiniGame4SelDress script1 = mStage1.GetComponent<MiniGame4SelDress>();
		
		// value
		script1.mValue[0] = mCurrentResult1[0].mScore[0];
		script1.mValue[1] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
		script1.mValue[2] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
		script1.mValue[3] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
		script1.mValue[4] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
		
		// hit
		script1.mHit = mCurrentResult1[0].mHit[0];
		
		
		// The dress score joins the sum even on a miss; stages after a miss add 0.
		DressScore = script1.mValue[0];
		if(false == script1.mHit){
			bFlag = false;
		}
		
		if(bFlag){

			// 2단계
			// 신발
			MiniGame4SelShoes script2 = mStage2.GetComponent<MiniGame4SelShoes>();
			
			// value
			script2.mValue[0] = mCurrentResult1[1].mScore[0];
			script2.mValue[1] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
			script2.mValue[2] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
			script2.mValue[3] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
			script2.mValue[4] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
			
			// hit
			script2.mHit = mCurrentResult1[1].mHit[0];
			
			ShoesScore = script2.mValue[0];
			
			if(false == script2.mHit){
				bFlag = false;
			}
			
			if(bFlag){

				// 3단계
				// 가방
				MiniGame4SelBag script3 = mStage3.GetComponent<MiniGame4SelBag>();
				
				// value
				script3.mValue[0] = mCurrentResult1[2].mScore[0];
				script3.mValue[1] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
				script3.mValue[2] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
				script3.mValue[3] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
				script3.mValue[4] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
				
				// hit
				script3.mHit = mCurrentResult1[2].mHit[0];
				
				BagValue = script3.mValue[0];

				if(false == script3.mHit){
					bFlag = false;
				}
				
				if(bFlag){

					// 4단계
					// 모자
					MiniGame4SelHat script4 = mStage4.GetComponent<MiniGame4SelHat>();
					
					// value
					script4.mValue[0] = mCurrentResult1[3].mScore[0];
					script4.mValue[1] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
					script4.mValue[2] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
					script4.mValue[3] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
					script4.mValue[4] = System.Convert.ToDouble(standard_score_list[Random.Range(0, standard_score_list.Count)]);
					
					// hit
					script4.mHit = mCurrentResult1[3].mHit[0];
					
					HatScore = script4.mValue[0];
					
						// value
						
						CurrentResult1 BonusResult = mCurrentResult1[4];
						// Slot 4 acts as a bonus. Only when its first hit is true does the hat
						// stage receive it, and its score is added to HatScore.
						if(BonusResult != null && mCurrentResult1[4].mHit[0] == true){
							script4.mBonusHit = mCurrentResult1[4].mHit[0];
							script4.mBonusValue = mCurrentResult1[4].mScore[0];
							// 스코어보드 애니메이션 투배
							HatScore += script4.mBonusValue;
						}
						else{
							script4.mBonusHit = false;
							script4.mBonusValue = 0;
						}
					
				}
				else{
					MiniGame4SelHat script4 = mStage4.GetComponent<MiniGame4SelHat>();
					script4.mBonusHit = false;
					
					// value
					script4.mBonusValue = 0;
					
				}
			}
			else{
				MiniGame4SelHat script4 = mStage4.GetComponent<MiniGame4SelHat>();
				script4.mBonusHit = false;
				
				// value
				script4.mBonusValue = 0;
				
			}
		}
		else{
			MiniGame4SelHat script4 = mStage4.GetComponent<MiniGame4SelHat>();
			script4.mBonusHit = false;
			
			// value
			script4.mBonusValue = 0;
			
		}
		
		// result
		MiniGame4Result ResultScript = mResult.GetComponent<MiniGame4Result>();
		UILabel ResultPage = ResultScript.mTotImageNum.GetComponent<UILabel>(); 
		// The result page shows the server's earned money directly, not a value computed from the
		// scores.
		ResultPage.text = mEarnedMoney.ToString();
		
		GameObject.FindGameObjectWithTag("SlotGameManager");


		string BetDir = mEarnedMoney.ToString();
		// Example: scores 10, 20, 30 and 40 with earned money 500 give a sum of 100 and the text
		// "100 X 5 =  500".
		double chkNumTemp = DressScore+ShoesScore+BagValue+HatScore;
		string BetCalc = (mEarnedMoney/chkNumTemp).ToString();
		
		ResultScript.mCalcText.text = chkNumTemp+" X "+BetCalc+" =  "+BetDir;
		
		BriredorDebug.Log (chkNumTemp+" X "+BetCalc+" =  "+BetDir);
		
		
		// initialization
		for (int nLoop3 = 0; nLoop3 < 5; nLoop3++){
			// Clearing comes last because the stage scripts already hold copies of every value
			// they use.
			mCurrentResult1[nLoop3].ResultInit();
		}
		
		BriredorDebug.Log("MiniGame Data!");
		
		
	}
	
	/// <summary>
	/// The dress and shoes stages finish at state 6 and always lead to the next stage. The bag and
	/// hat stages finish at state 7.
	/// </summary>
	void ProcessSelectDress()
	{
		MiniGame4SelDress script = mStage1.GetComponent<MiniGame4SelDress>();
		
		// upper
		if (script.mState == 6)
		{
			// Each transition activates only the next stage object and calls its StageStart before
			// the flow state changes.
			mStage1.gameObject.SetActive(false);
			mStage2.gameObject.SetActive(true);
			mStage3.gameObject.SetActive(false);
			mStage4.gameObject.SetActive(false);

			mResult.gameObject.SetActive(false);
			
			MiniGame4SelShoes script1
				= mStage2.gameObject.GetComponent<MiniGame4SelShoes>();
			
			script1.StageStart();
			
			mState = e_MiniGame4State.SelShoes;
		}
	}
	
	void ProcessSelectShoes()
	{
		MiniGame4SelShoes script1 = mStage2.GetComponent<MiniGame4SelShoes>();
		
		// upper
		if (script1.mState == 6)
		{
			mStage1.gameObject.SetActive(false);
			mStage2.gameObject.SetActive(false);
			mStage3.gameObject.SetActive(true);
			mStage4.gameObject.SetActive(false);
			
			mResult.gameObject.SetActive(false);
			
			MiniGame4SelBag script2 = mStage3.GetComponent<MiniGame4SelBag>();
			
			script2.StageStart();
			
			mState = e_MiniGame4State.SelBag;
		}
	}
	
	void ProcessSelectBag()
	{
		MiniGame4SelBag script2 = mStage3.GetComponent<MiniGame4SelBag>();
		
		if (script2.mState == 7)
		{
			// This is the only place a hit changes the flow: a bag hit leads to the hat stage, and
			// a miss goes straight to the result screen.
			if(script2.mHit == true){
				mStage1.gameObject.SetActive(false);
				mStage2.gameObject.SetActive(false);
				mStage3.gameObject.SetActive(false);
				mStage4.gameObject.SetActive(true);
				
				mResult.gameObject.SetActive(false);
				
				MiniGame4SelHat script3 = mStage4.GetComponent<MiniGame4SelHat>();
				
				script3.StageStart();
				
				mState = e_MiniGame4State.SelHat;
			}
			else{
				mStage1.gameObject.SetActive(false);
				mStage2.gameObject.SetActive(false);
				mStage3.gameObject.SetActive(false);
				mStage3.gameObject.SetActive(false);
				
				mResult.gameObject.SetActive(true);
				
				MiniGame4Result ResultScript = mResult.GetComponent<MiniGame4Result>();
				
				ResultScript.StageStart();
				
				mState = e_MiniGame4State.SelResult;
			}
		}
	}
	
	void ProcessSelectHat()
	{
		MiniGame4SelHat script3 = mStage4.GetComponent<MiniGame4SelHat>();
		
		// After the hat stage the result screen always follows, whatever the hat's hit flag.
		if (script3.mState == 7)
		{
			mStage1.gameObject.SetActive(false);
			mStage2.gameObject.SetActive(false);
			mStage3.gameObject.SetActive(false);
			mStage4.gameObject.SetActive(false);
			
			mResult.gameObject.SetActive(true);
			
			MiniGame4Result ResultScript = mResult.GetComponent<MiniGame4Result>();
			
			ResultScript.StageStart();
			
			mState = e_MiniGame4State.SelResult;
		}
	}
	
	// ---------------------------------------------------- 
	public void OnClickBackToGame()
	{
		// Hands control back to the parent BonusGameController to leave the round.
		gameObject.transform.parent.GetComponent<BonusGameController>().SetBackToGame();
	}

	/// <summary>
	/// Set by the first click in OnClickGameRule so later clicks are ignored.
	/// </summary>
	private bool isClick = false;
	void ProcessResult()
	{
	}
}
