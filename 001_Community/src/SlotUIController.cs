/*
 * Runs the slot screen's controls and readouts: bet and line buttons, spin and auto spin, and the
 * win, jackpot and free spin labels. The buttons change static fields on SlotGameController and
 * read limits from SlotGameData. Every bet or line change ends in SetTotalBetLabel, which also
 * stores the total bet that Spin checks against the player's coins. EventManager events bring in
 * the start reply, which fills the labels and unlocks the buttons, along with line wins and free
 * spin progress; a spin goes out as SlotReelStart.
 */
using UnityEngine;

public class SlotUIController : GameObjectSingleton<SlotUIController>
{
	public UIButton spinButton;
	public UIButton autoButton;
    public UIButton autoStopButton;
	public UIButton maxBetButton;
	public UIButton linePlusButton;
	public UIButton lineMinusButton;
	public UIButton betPlusButton;
	public UIButton betMinusButton;
	public UIButton payTableButton;

	public UILabel winMoneyLabel;
	public UILabel jackpotMoneyLabel;
	public UILabel totalBetLabel;
	public UILabel betMoneyLabel;
	public UILabel betLineLabel;

	/// <summary>
	/// Marker shown only while both the bet and the line count are at their maximum.
	/// </summary>
	public GameObject maxBetOn;

	/// <summary>
	/// Free spin panel whose labels the free spin handlers update.
	/// </summary>
	public FreeSpinInit freeSpinObject;

	int lastBetMoney;
	int curBet;

	void Start()
	{
		// Buttons stay disabled from the start; the start reply enables them.
		AllButtonActive(false);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotResultWinMoney);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
	}

	void OnDestroy()
	{
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotResultWinMoney);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
	}

	/// <summary>
	/// Collider and visual state are switched together: turning off the collider stops taps, and
	/// SetState shows the disabled look. autoStopButton is not included, so auto spin can still be
	/// stopped while the other buttons are locked.
	/// </summary>
	public static void AllButtonActive(bool active)
	{
		_inst.autoButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.spinButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.maxBetButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.linePlusButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.lineMinusButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.betPlusButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.betMinusButton.gameObject.GetComponent<BoxCollider>().enabled = active;
		_inst.payTableButton.gameObject.GetComponent<BoxCollider>().enabled = active;

		if(!active)
		{
			_inst.autoButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.spinButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.maxBetButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.linePlusButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.lineMinusButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.betPlusButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.betMinusButton.SetState(UIButtonColor.State.Disabled, true);
			_inst.payTableButton.SetState(UIButtonColor.State.Disabled, true);
		}
		else
		{
			_inst.autoButton.SetState(UIButtonColor.State.Normal, true);
			_inst.spinButton.SetState(UIButtonColor.State.Normal, true);
			_inst.maxBetButton.SetState(UIButtonColor.State.Normal, true);
			_inst.linePlusButton.SetState(UIButtonColor.State.Normal, true);
			_inst.lineMinusButton.SetState(UIButtonColor.State.Normal, true);
			_inst.betPlusButton.SetState(UIButtonColor.State.Normal, true);
			_inst.betMinusButton.SetState(UIButtonColor.State.Normal, true);
			_inst.payTableButton.SetState(UIButtonColor.State.Normal, true);
		}
	}

    /// <summary>
    /// Static entry on the singleton, so a spin can start without a reference to the instance;
    /// ClickEvent_Auto also goes through it.
    /// </summary>
    public static void ClickEvent_Spin()
    {
        _inst.Spin();
    }

	//스핀 버튼을 누르고 보내지는 값
	public void Spin()
	{
		// Buttons are locked before the coin check. The failing path unlocks them again below, but
		// the spin path leaves them locked.
		AllButtonActive(false);
		// An open tutorial is closed and destroyed on the first spin.
		if (GameObject.Find("Tutorial(Clone)"))
		{
			GameObject.Find("Tutorial(Clone)").GetComponent<TutorialScript>().Close_SpinTutorial();
			Destroy(GameObject.Find("Tutorial(Clone)"));
		}

		// curTotalBetMoney is the value SetTotalBetLabel last stored, and free spins skip the
		// check. Example: 1,500 coins against 50 x 40 = 2,000 with no free spins left opens the
		// coin shop; the same coins with freeSpinCount 3 go on to spin.
		if(CommonManager.Instance.m_TopView.GetMyCoin() < SlotGameController.curTotalBetMoney && SlotGameController.freeSpinCount <= 0)//보유코인보다 베팅코인이 컸을시
        {
            CommonManager.Instance.m_TopView.TouchEvent_CoinShop();
            // Auto spin is turned off and its stop button hidden, so it ends along with the
            // refused spin.
            if (SlotGameController.autoSpinCheck == true)
            {
                autoStopButton.gameObject.SetActive(false);
                SlotGameController.autoSpinCheck = false;
            }
			AllButtonActive(true);
			Debug.Log("##### All button active in Spin");
			return;
        }
		else
		{
			winMoneyLabel.text = "0";
			SlotGameController.ClearSlotEffect();
			SoundManager.PlayCappedSFX("Slot_Spin_Button", "Slot_Button");

			// Setting muteAudio and clearing PlayBGMOnce let SlotGameData.Update unpause the stage
			// BGM once; SlotReelStart hands the spin to the reel code.
			SlotGameController.muteAudio = true;
			SlotGameData.PlayBGMOnce = false;
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotReelStart);
		}
    }

    public void ClickEvent_AutoStop()
    {
        SoundManager.PlayCappedSFX("Slot_AutoSpin_Stop_Button", "Slot_Button");
        autoStopButton.gameObject.SetActive(false);
        SlotGameController.autoSpinCheck = false;
        // Puts reelTime back to 0.8 from the 0.3 that ClickEvent_Auto sets.
        SlotGameController.reelTime = 0.8f;
    }

    public static void AutoStop()
    {
        _inst.ClickEvent_AutoStop();
    }

    /// <summary>
    /// Turns auto spin on with reelTime 0.3 and spins at once; if coins fall short, Spin turns auto
    /// spin off again.
    /// </summary>
    public void ClickEvent_Auto()
    {
        SoundManager.PlayCappedSFX("Slot_AutoSpin_Button", "Slot_Button");
        //자동버튼 타원형 테두리 스파인 UI 실행
        autoStopButton.gameObject.SetActive(true);
        SlotGameController.autoSpinCheck = true;
        SlotGameController.reelTime = 0.3f;
        ClickEvent_Spin();
    }

    //베팅버튼 증가 관련 메서드
	public void ClickEvent_BetPlus()
	{
		SoundManager.PlayCappedSFX("Slot_Bet_Up_Button", "Slot_Button");

		// Wraps within minBetIndex..maxBetIndex: with a range of 0..4, pressing at 4 goes to 0.
		// Both bounds must be valid indexes into bettingMoney.
		SlotGameController.curBetIndex++;
		if (SlotGameController.curBetIndex > SlotGameController.maxBetIndex)
		{
			SlotGameController.curBetIndex = SlotGameController.minBetIndex;
		}
		SlotGameController.curBetMoney = SlotGameData.bettingMoney[SlotGameController.curBetIndex];

		SetBetMoneyLabel(SlotGameController.curBetMoney);
		SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameController.curLineNum);
		SetMaxBet(SlotGameController.curBetMoney, SlotGameController.curLineNum);
	}

    //베팅버튼 감소 관련 메서드
	public void ClickEvent_BetMinus()
	{
		SoundManager.PlayCappedSFX("Slot_Bet_Down_Button", "Slot_Button");

		// Mirror of the plus button: going below minBetIndex jumps to maxBetIndex, so with 0..4,
		// index 0 becomes 4.
		SlotGameController.curBetIndex--;
		if (SlotGameController.curBetIndex < SlotGameController.minBetIndex)
		{
			SlotGameController.curBetIndex = SlotGameController.maxBetIndex;
		}
		SlotGameController.curBetMoney = SlotGameData.bettingMoney[SlotGameController.curBetIndex];

		SetBetMoneyLabel(SlotGameController.curBetMoney);
		SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameController.curLineNum);
		SetMaxBet(SlotGameController.curBetMoney, SlotGameController.curLineNum);
	}

    //라인선택 증가 관련 메서드
	public void ClickEvent_LinePlus()
	{
		SoundManager.PlayCappedSFX("Slot_Line_Up_Button", "Slot_Button");
		SlotGameController.curLineNum++;
		if (SlotGameController.curLineNum > SlotGameData.stageMaxLine)
		{
			SlotGameController.curLineNum = 1;
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotShowPayLine, new object[] { payLineOption.clearAllLine });
		}
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotShowPayLine, new object[] { payLineOption.payLinePlus, SlotGameController.curLineNum });

		SetBetLineLabel(SlotGameController.curLineNum);
		SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameController.curLineNum);
		SetMaxBet(SlotGameController.curBetMoney, SlotGameController.curLineNum);
	}

    //라인선택 감소 관련 메서드
	public void ClickEvent_LineMinus()
	{
		SoundManager.PlayCappedSFX("Slot_Line_Down_Button", "Slot_Button");
		// payLineMinus is sent with the count before it drops, for example 5 while the label goes
		// to 4. Below 1 the count wraps to stageMaxLine, and drawAllLine shows every line.
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotShowPayLine, new object[] { payLineOption.payLineMinus, SlotGameController.curLineNum });
		SlotGameController.curLineNum--;
		if (SlotGameController.curLineNum < 1)
		{
			SlotGameController.curLineNum = SlotGameData.stageMaxLine;
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotShowPayLine, new object[] { payLineOption.drawAllLine });
		}

		SetBetLineLabel(SlotGameController.curLineNum);
		SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameController.curLineNum);
		SetMaxBet(SlotGameController.curBetMoney, SlotGameController.curLineNum);
	}

    //MAXBET버튼 관련 메서드
	public void ClickEvent_MaxBet()
	{
		// Sets both the bet index and the line count to their maximum, so SetMaxBet below always
		// turns the marker on.
		SlotGameController.curBetIndex = SlotGameController.maxBetIndex;
		SlotGameController.curBetMoney = SlotGameData.bettingMoney[SlotGameController.curBetIndex];
		SlotGameController.curLineNum = SlotGameData.stageMaxLine;

		SetBetMoneyLabel(SlotGameController.curBetMoney);
		SetBetLineLabel(SlotGameController.curLineNum);
		SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameController.curLineNum);
		SetMaxBet(SlotGameController.curBetMoney, SlotGameController.curLineNum);
	}

    //PayTable 관련 메서드
	public void ClickEvent_PayTable()
	{
        PayTableManager.Instance.TouchEvent_PayTable();
	}
    //ClickEvent와 OnEvent의 차이점. ClickEvent는 유니티에서 만든 UI만 이용하고, OnEvent는 이벤트 매니저에서 이벤트 리스너와 인보크를 통해서 일어난다.
    //ClickEvent는 코드의 양은 적은 대신, 관리면에서 어렵다. 이벤트 매니저는 관리면에서의 향상, 하지만 이벤트리스너와 인보크한 대상을 항상 체크해줘야한다.
    #region 이벤트 관리자 이벤트 리스닝 자리
	void OnSlotWebCommunication(EventManager.EVENTTYPE type, params object[] pars)
	{
		SlotCallBackType _type = (SlotCallBackType)(int)pars[0];

		switch (_type)
		{
			case SlotCallBackType.RecvSlotStart:
				// The packet is the second event argument, as SlotGameData.SendSlotStart sends it.
				SlotStartPacket packet = (SlotStartPacket)pars[1];

				SetJackPotLabel(packet.grand_jackpot_amount);

				// A free spin still in progress decides the bet shown; otherwise the last line bet
				// as SlotGameController holds it (within the server's range), and in both cases every
				// line counts, e.g. 100 x 20 lines = 2,000.
				if (packet.free_spin_info == null)
				{
					SetBetMoneyLabel(SlotGameController.curBetMoney);
					SetTotalBetLabel(SlotGameController.curBetMoney, SlotGameData.stageMaxLine);
				}
				else
				{
					SetBetMoneyLabel(packet.free_spin_info.bet_money);
					SetTotalBetLabel(packet.free_spin_info.bet_money, SlotGameData.stageMaxLine);
				}

				SetBetLineLabel(SlotGameData.stageMaxLine);

				// The buttons are unlocked here, once the start reply and the local limits are
				// both in place; the bet buttons depend on bettingMoney being filled.
				AllButtonActive(true);
				Debug.Log("##### All button active in OnSlotWebCommunication");
				break;
		}
	}

	public void OnSlotResultWinMoney(EventManager.EVENTTYPE type, params object[] pars)
	{
        // The controller's object is made active on every result event, before any label changes.
        gameObject.SetActive(true);

		ResultType resultType = (ResultType)(int)pars[0];

		// Only line game winnings reach the win label; other result types are ignored here.
		if (resultType == ResultType.LineGameMoney)
		{
			double money = (double)pars[1];
			SetWinMoneyLabel(money);
		}
	}

	private void OnSlotGameFreeSpin(EventManager.EVENTTYPE type, params object[] pars)
	{
		FreeSpinType _type = (FreeSpinType)(int)pars[0];

		switch(_type)
		{
			case FreeSpinType.StartFreeSpinGame:
				// pars[1] is the number of free spins; the panel is shown with that count as the
				// spins remaining.
				int freeSpinCount = (int)pars[1];
				Debug.Log("uicontroller recieve startfreespingame");
				freeSpinObject.gameObject.SetActive(true);
				SetFreeSpinRemainSpinLabel(freeSpinCount);
				break;
			
			case FreeSpinType.FreeSpining:
				break;

			case FreeSpinType.FreeSpinRemainCount:
				int curFreeSpinCount = (int)pars[1];
				SetFreeSpinRemainSpinLabel(curFreeSpinCount);
				break;

			case FreeSpinType.FreeSpinWinTotal:
				// pars[1] is the win of this free spin and pars[2] the running total.
				double winMoney = (double)pars[1];
				double totalMoney = (double)pars[2];

				SetFreeSpinWinMoneyLabel(winMoney);
				SetFreeSpinWinTotalLabel(totalMoney);
				break;

			case FreeSpinType.ResultFreeSpinPopupOpen:
				// All three panel labels are zeroed before the panel is hidden, so the next free
				// spin game opens on zero values.
				SetFreeSpinInfoLabel(0, 0, 0);
                freeSpinObject.gameObject.SetActive(false);
				break;
		}
	}
	#endregion

    public void SetWinMoneyLabel (double money, int NumberFlowSeperate = 20)
	{
		NumberFlow.Run (winMoneyLabel, money, NumberFlowSeperate);
	}

	public static void SetJackPotLabel( double money, int NumberFlowSeperate = 20)
	{
		NumberFlow.Run (_inst.jackpotMoneyLabel, money, NumberFlowSeperate);
	}

	private void SetBetMoneyLabel( double money)
	{
		// "N0" adds group separators and rounds to no decimals; for example, 12345.6 prints as
		// 12,346 in an English culture.
		betMoneyLabel.text = money.ToString("N0");
	}

	private void SetBetLineLabel(double line)
	{
		betLineLabel.text = line.ToString("N0");
	}

	private void SetTotalBetLabel(double money, double line)
	{
		// Also stores the total in SlotGameController.curTotalBetMoney, which Spin compares with
		// the coins, e.g. 50 per line x 25 lines = 1,250. Any bet or line change that does not
		// pass through here leaves Spin checking an old total.
		double total = money * line;
		SlotGameController.curTotalBetMoney = total; 
        totalBetLabel.text = total.ToString("N0");
	}

	private void SetFreeSpinInfoLabel(int curFreeSpinNum, double winMoney, double totalMoney)
	{
		SetFreeSpinRemainSpinLabel(curFreeSpinNum);
		SetFreeSpinWinMoneyLabel(winMoney);
		SetFreeSpinWinTotalLabel(totalMoney);
	}

	private void SetFreeSpinRemainSpinLabel(int curFreeSpinNum)
	{
		freeSpinObject.CurRemainSpin.text = curFreeSpinNum.ToString();
	}

	private void SetFreeSpinWinMoneyLabel(double winMoney)
	{
		NumberFlow.RunFromZero(freeSpinObject.WinMoney, winMoney, 20f);
	}

	private void SetFreeSpinWinTotalLabel(double totalMoney)
	{
		NumberFlow.Run(freeSpinObject.WinTotal, totalMoney, 20f);
	}

	public static void SetFreeSpinWinMoneyToZero()
	{
		_inst.freeSpinObject.WinMoney.text = "0";
	}

	public static void SetMaxBet(double money, double line)
	{
		// The exact double comparison holds because curBetMoney is copied from the same
		// bettingMoney entry. The marker shows only when both values match; for example, max bet
		// with 19 of 20 lines turns it off.
		if (money == SlotGameData.bettingMoney[SlotGameController.maxBetIndex] && line == SlotGameData.stageMaxLine)
		{
			_inst.maxBetOn.SetActive(true);
		}
		else
		{
			_inst.maxBetOn.SetActive(false);
		}
	}

	void Update()
	{

	}
}
