/*
 * Runs a dice board bonus game where a player token walks a ring of positions, each keyed by an id
 * with a multiplier score. OnConnect builds the board and the remaining rolls either from
 * retryPacket or from a server request, then calls OnInit. Each roll asks the server for dice,
 * destination id, steps used and earned money; after the dice animation, InGameResult starts
 * PlayerMove, which advances one position every 0.5 s until the destination is reached.
 * CheckReroll then re-enables the buttons while rolls remain, and otherwise schedules OnResult;
 * collecting also ends in OnResult. Replies are matched against GlobalVariables.sequenceNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BonusGame_RollOrDie : BonusGameBase
{
       /// <summary>
       /// Rolls left, always derived as maxRollCount minus the server's step count; zero or less
       /// ends the game.
       /// </summary>
       private int curRollCount;						// 현재 Row 횟수
       private int maxRollCount;						// 전체 Row 횟수
	
	   /// <summary>
	   /// One-based id used as a key into playerLocationList; after the last id it wraps back to 1.
	   /// </summary>
	   private int playerCurPositionIndex;				// 현재 플레이어 위치 인덱스
	   private int playerNextPositionIndex;				// 플레이어가 이동해야 하는 최종 인덱스

       private int playerCurScore;						// 현재 플레이어가 있는 위치의 배율
       private int playerNextScore;						// 플레이어가 이동 해야 하는 최종 배율

       private int diceTotalSum;						// 주사위 합산 값
    
       private int miniGameScore;
       private int locationMultiply;
    
       [SerializeField]
       protected TweenPosition playerMovePosition;		// 플레이어 이동 Tween
       [SerializeField]
       protected GameObject player;						// 움직이는 플레이어 오브젝트
       [SerializeField]
       protected GameObject rollArrow;					// 굴릴 수 있다는 표시인 화살표 오브젝트
       [SerializeField]
       protected GameObject diceImage;					// 주사위 던지기 전 상태 오브젝트
       [SerializeField]
       protected GameObject diceObject;					// 주사위 던진 후 상태 오브젝트
       [SerializeField]
       protected GameObject diceTotalSumObejct;			// 주사위 두가지 합산 값을 가진 오브젝트
       [SerializeField]
       protected GameObject playerLocationAni;			// 플레이어 위치 애니메이션 오브젝트

       [SerializeField]
       protected Animation dice_first;					// 첫 번째 주사위 애니메이션 참조
       private Vector3 dice_firstPos;							// 주사위 초기 위치
       [SerializeField]
       protected Animation dice_second;					// 두 번째 주사위 애니메이션 참조
       private Vector3 dice_secondPos;							// 주사위 초기 위치
       [SerializeField]
       protected Animation playerAni;				//플레이어 애니메이션 참조
    
       [SerializeField]
       protected UIButton collectBtn;						// 획득 금액 수령 버튼
       [SerializeField]
       protected UIButton rollBtn;							// 주사위 굴리기
       [SerializeField]
       protected UILabel curCountLabel;						// rollArrow와 함께 남은 굴림 수
       [SerializeField]
       protected UILabel diceTotalSumLabel;					// 두 주사위 합산 값을 표시
       [SerializeField]
       protected UILabel playerLoactionMoneyLabel;			// 플레이어 위치 칸에 배수 가중치 
       [SerializeField]
       protected UILabel[] scoreLabel = new UILabel[20];		// 플레이어가 이동하는 칸에 적힌 배수
       

       [SerializeField]
       protected UnityEngine.Transform[] playerLocations = new UnityEngine.Transform[20];	// 플레이어의 위치 정보, Transform 참조용

       /// <summary>
       /// Maps position id to its multiplier; OnInit reads keys 1..Count, so ids are expected to
       /// run contiguously from 1.
       /// </summary>
       private Dictionary<int, int> dataTableList = new Dictionary<int, int>();					// 배수 관리 키값					
       /// <summary>
       /// Pairs the i-th minigame_info entry with playerLocations[i], so the server's list order
       /// must match the inspector array order.
       /// </summary>
       private Dictionary<int, Vector3> playerLocationList = new Dictionary<int, Vector3>();	// 플레이어 위치 관리 키값

       /// <summary>
       /// Set once a roll has been accepted or a resumed game already has rolls; gates the collect
       /// button.
       /// </summary>
       private bool isContinue = true;
     
       public override void OnConnect()
       {
        // Both dictionaries are cleared first because Dictionary.Add throws on a key that is
        // already present.
        dataTableList.Clear();
        playerLocationList.Clear();
        // Set before base.OnConnect and before any request that passes gameid.
        gameid = 3;
        SoundManager.PlayConnection("BonusGame_RollOrDie");
        base.OnConnect();
        CollectBtnDisabled();
        RollBtnDisabled();

        // With retryPacket the game restarts at position 1 with every max_step roll available,
        // zero earnings, the current slot bet and collect blocked.
        if (retryPacket != null) {
            for (int i = 0; i < retryPacket.minigame_info.Length; i++) {
                dataTableList.Add(retryPacket.minigame_info[i].id, retryPacket.minigame_info[i].score);
                // Needs one Transform in playerLocations for each board entry.
                playerLocationList.Add(retryPacket.minigame_info[i].id, playerLocations[i].transform.localPosition);
            }
                    
                    
            this.maxRollCount = retryPacket.max_step;
            this.playerCurPositionIndex = 1;
            this.earnedMoney = 0;
            this.curRollCount =  this.maxRollCount;
            this.isContinue = false;
            this.curBetMoney = SlotGameController.curBetMoney;
            this.miniGameScore = 0;
            this.maxRollCount = retryPacket.max_step;
                    
            OnInit ();
        }
        else
        {
            // Without retryPacket the board comes from the server, and OnInit runs only inside
            // this callback once the reply arrives.
            DBManager.Instance.GetBonusGameInfo<MinigameInfo>((packet) =>
                {
                    for (int i = 0; i < packet.minigame_info.Length; i++) {
                        dataTableList.Add(packet.minigame_info[i].id, packet.minigame_info[i].score);
                        playerLocationList.Add(packet.minigame_info[i].id, playerLocations[i].transform.localPosition);
                    }

                    // 최대 굴림 횟수 정보 받기
                    maxRollCount = packet.max_step;

                    // A non-null before_minigame resumes an unfinished game; a current_id of 0 is
                    // treated as position 1.
                    if (packet.before_minigame != null)
                    {
                        if (packet.before_minigame.current_id != 0)
                            playerCurPositionIndex = packet.before_minigame.current_id;
                        else
                            playerCurPositionIndex = 1;

                        earnedMoney = packet.before_minigame.earned_money;
                        curBetMoney = packet.before_minigame.bet_money;
                        // Empty contents means no roll was made yet; otherwise the last entry
                        // gives score and rolls left, e.g. max_step 5 and last step 2 leave 3
                        // rolls.
                        if (packet.before_minigame.contents.Length == 0)
                        {
                            curRollCount = maxRollCount;
                            isContinue = false;
                        }
                        else
                        {
                            miniGameScore = packet.before_minigame.contents[packet.before_minigame.contents.Length-1].result.score;
                            curRollCount = maxRollCount - packet.before_minigame.contents[packet.before_minigame.contents.Length - 1].result.step;
                            isContinue = true;
                        }
                    }
                    else
                    {
                        playerCurPositionIndex = 1;
                        earnedMoney = 0;
                        curRollCount = maxRollCount;
                        isContinue = false;
                        curBetMoney = SlotGameController.curBetMoney;
                        miniGameScore = 0;
                    }

                    // 최대 굴림 횟수
			        maxRollCount = packet.max_step;

			        OnInit();

                }, gameid);
			}
        
		}
        
       public override void OnInit()
       {
           // Label i shows the multiplier of id i+1, e.g. scoreLabel[0] shows id 1.
           for (int i = 0; i < dataTableList.Count; i++)
               scoreLabel[i].text = dataTableList[i+1].ToString();

        // The token is placed at its current position without animation, and the tween's start is
        // set to the same point.
        playerMovePosition.from = playerLocationList[playerCurPositionIndex];
        player.transform.localPosition = playerLocationList[playerCurPositionIndex];

        dice_firstPos = dice_first.transform.position;
        dice_secondPos = dice_second.transform.position;

        // The landing multiplier stays hidden until PlayerMove reaches a destination.
        playerLoactionMoneyLabel.transform.parent.gameObject.SetActive(false);

            base.OnInit();
	   }

	/// <summary>
	/// 주사위 던지기가 시작됨
	/// </summary>
	public override void OnGameStart()
       {
        base.OnGameStart();

        diceObject.SetActive (false);
        rollArrow.SetActive (true);
        diceImage.SetActive (true);
        diceTotalSumObejct.SetActive (false);
        playerLocationAni.SetActive (true);
        
        this.curCountLabel.text = this.curRollCount.ToString ();
		// A game entered with no rolls left skips play and goes through CheckReroll, which leads
		// to OnResult.
		if(this.curRollCount<=0)
		{
			RollBtnDisabled ();
			Invoke ("CheckReroll", 0.2f);
		}
		else
		{
			// Collecting is only offered after at least one roll exists.
			if (isContinue)
			{				
				CollectBtnEnabled ();				
			}
			else
			{
				CollectBtnDisabled ();
			}
			RollBtnEnabled ();
		}
	}

    // 하단의 굴리기 버튼을 누르면 주사위가 구를 거라고 명시
    public void TouchEvent_RollBtn()
    {
		SoundManager.PlayCappedSFX("Slot_Bonus_Game_RollorDie_Button_Click");
		// Both buttons stay off while the request is pending, so no second roll or collect is sent
		// meanwhile.
		CollectBtnDisabled ();
		RollBtnDisabled ();

		this.rollArrow.SetActive (false);
		playerLoactionMoneyLabel.transform.parent.gameObject.SetActive (false);
		playerLocationAni.SetActive (false);

		DBManager.Instance.GetMiniGamePlay<SpinResultPacket>((SpinResultPacket p) => {

				// A reply whose seq differs from the local counter is ignored and the pre-roll UI
				// is restored; a matching reply advances the counter for the next request.
				if (GlobalVariables.sequenceNum != p.seq) {
					if (isContinue)
						CollectBtnEnabled ();
					RollBtnEnabled ();
					this.rollArrow.SetActive (true);
					return;
				}
				GlobalVariables.sequenceNum++;
				isContinue = true;

              this.diceImage.SetActive (false);		// 주사위굴리기 이미지(텍스트) 비활성화
              this.diceObject.SetActive (true);		// 주사위가 굴러갔을 때 실제로 빙글빙글 도는 이미지 활성화

              // PlayerMove stops when the token's id equals this destination; the dice sum does
              // not drive movement.
              this.playerNextPositionIndex = p.minigame.id;
              this.playerNextScore = p.minigame.score;
              this.curRollCount = this.maxRollCount - p.minigame.step;
              this.diceTotalSum = p.minigame.dice [0] + p.minigame.dice [1];

                // Clip names are built from each face value, e.g. a 4 plays "BonusGame03_DiceN4".
                this.dice_first.Play ("BonusGame03_DiceN" + p.minigame.dice [0]);			// 주사위 애니메이션  Play
                this.dice_second.Play ("BonusGame03_DiceN" + p.minigame.dice [1]);
                
                // 주사위가 움직이는 동안 주사위 굴러가는 소리 재생
                SoundManager.PlayCappedSFX ("Slot_Bonus_Game_RollorDie_DICE_ROLL");
                // Waits for the length of dice_first's default clip plus 0.1 s, e.g. a 1.2 s clip
                // calls InGameResult at 1.3 s.
                float twinkleTimer = this.dice_first.clip.length + 0.1f;
                Invoke ("InGameResult", twinkleTimer);

				// Money, score and rolls left are stored immediately, before the animation or
				// movement finishes.
				earnedMoney = p.earned_money;
				miniGameScore = p.minigame.score;
				curRollCount = maxRollCount - p.minigame.step;
				// The destination id is kept here and used later as the key for the landing
				// multiplier label.
				locationMultiply = p.minigame.id;
				curCountLabel.text = curRollCount.ToString();
				return;
           } , gameid, GlobalVariables.sequenceNum);
    }

   //주사위 굴러가는 소리가 끝나면 플레이어 이동 시작
    public void InGameResult()
    {
        // The dice sum appears only after the dice animation delay.
        diceTotalSumLabel.text = diceTotalSum.ToString();

        diceTotalSumObejct.SetActive(true);
        StartCoroutine("PlayerMove");
    }

    // 플레이어 이동 (한 칸씩)
    public IEnumerator PlayerMove()
    {
        // Each run moves one position and restarts itself until the destination id is reached.
        playerAni.Play();

        SoundManager.PlayCappedSFX("Slot_Bonus_Game_RollorDie_Board_Mark_Step");

        // 현재 칸에서 다음 칸으로 Tween 설정
        playerMovePosition.from = playerLocationList[playerCurPositionIndex];
        // From the last id the tween goes to id 1; e.g. with 20 positions at 20, the index is set
        // to 0 and then incremented to 1.
        if (playerCurPositionIndex >= playerLocationList.Count)
            playerMovePosition.to = playerLocationList[1];
        else
            playerMovePosition.to = playerLocationList[playerCurPositionIndex + 1];

        playerMovePosition.ResetToBeginning();
        playerMovePosition.PlayForward();

        if (playerCurPositionIndex >= playerLocationList.Count)
            playerCurPositionIndex = 0;

        playerCurPositionIndex++;

        // Each step waits 0.5 s before the next one begins or the landing is handled.
        yield return new WaitForSeconds(0.5f);

        // 다음 위치로 이동 완료
        if (playerCurPositionIndex != playerNextPositionIndex)
            StartCoroutine("PlayerMove");
        else
        {
            playerLoactionMoneyLabel.transform.parent.gameObject.SetActive(true);

			// Shows the landing multiplier, e.g. a score of 3 displays "X3".
			playerLoactionMoneyLabel.text = "X" + dataTableList[locationMultiply].ToString();

            playerLocationAni.SetActive(true);

            // 버튼 활성화
            Invoke("CheckReroll", 0.2f);
        }
    }
	/// <summary>
	/// Runs after each landing and at game start with no rolls left; it either offers another roll
	/// or ends the game after 1 s.
	/// </summary>
	public void CheckReroll()
	{
		if(this.curRollCount > 0)
		{	 
			CollectBtnEnabled();
			RollBtnEnabled();
			diceObject.SetActive (false);
			rollArrow.SetActive (true); 
		}
		else
		{
			diceObject.SetActive (false);			
			CollectBtnDisabled();
			RollBtnDisabled();
			
			Invoke("OnResult", 1.0f);
		}
        Debug.Log("#### GetReady()");
    }

    // 미니 게임에서 획득한 금액을 모두 받는 버튼
    public void TouchEvent_CollectBtn()
    {   
        SoundManager.PlayCappedSFX ("Slot_Bonus_Game_RollorDie_Button_Click");
        CollectBtnDisabled ();
        RollBtnDisabled ();

        // Both buttons are disabled first, and OnResult runs only once the server's collect reply
        // arrives; the reply text is not read.
        DBManager.Instance.CollectMiniGame<string> ((string packet) => 
                {
                    OnResult();
                },gameid);
    }

    public override void OnResult()
    {
		SoundManager.PlayCappedSFX ("Slot_Bonus_Game_RollorDie_WIN");
        playerLoactionMoneyLabel.transform.parent.gameObject.SetActive(false);

        // 결과 텍스트 활성화
        base.OnResult();

		// Filled after base.OnResult; "N0" rounds to a whole number with culture group separators,
		// e.g. 12345.6 gives "12,346" in an English culture.
		money_label.text = earnedMoney.ToString("N0");
		score_label.text = miniGameScore.ToString("N0");
		lineBet_label.text = curBetMoney.ToString("N0");
    }
	
	//미니게임 도중 재접속한 경우
	public override void OnRestart(BonusGamePrize packet)
	{	
		base.OnRestart(packet);
	}

    //수령 버튼 비활성화
    private void CollectBtnDisabled()
    {
        // The BoxCollider is turned off as well as isEnabled, so touches stop reaching the button;
        // each toggle expects a BoxCollider on the button object.
        this.collectBtn.isEnabled = false;
        this.collectBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    //활성화
    private void CollectBtnEnabled()
    {
        this.collectBtn.isEnabled = true;
        this.collectBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    //주사위 굴리기 버튼 비활성화
    private void RollBtnDisabled()
    {
        this.rollBtn.isEnabled = false;
        this.rollBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    //활성화
    private void RollBtnEnabled()
    {
        this.rollBtn.isEnabled = true;
        this.rollBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public override void ToggleShareBtn()
    {
        base.ToggleShareBtn();
    }

    public override void SetBackToGame()
    {
        base.SetBackToGame();
    }
}
