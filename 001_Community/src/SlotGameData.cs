/*
 * Holds the slot stage's line and bet limits and sends server calls and background sound through
 * EventManager. Start registers both handlers, loads the player's status into the top view, and
 * fires SendSlotStart on the event it listens to, so the start request goes out through
 * OnSlotWebCommunication. The reply fills the max line count and bet list from the local database
 * and is broadcast as RecvSlotStart. Spin requests send the current line count and bet, and their
 * replies are broadcast as RecvSlotSpin. Play and Stop events pick reel sound effects for four
 * stage ids and a looping BGM for the rest, and Update pauses or resumes that BGM as the mute
 * setting changes.
 */
using UnityEngine;

public class SlotGameData : GameObjectSingleton<SlotGameData>
{
    public SQLiteReader LocalDBData;
    private int dbMaxLine;
    /// <summary>
    /// Bets allowed at the player's level, in the order the local database returns them. Only
    /// GetSlotLocalDBData sets it, so it stays null until the first start reply; SlotUIController
    /// indexes it with curBetIndex.
    /// </summary>
    private double[] levelBettingArray = null;
    public AudioSource slotStageBGM;
    /// <summary>
    /// Set the first time the BGM is started; later Play events only unpause it.
    /// </summary>
    bool isBGMLoop = false;
    /// <summary>
    /// Cleared by PlayBGMOnce and by muting, and set after Update has unpaused the BGM, so that
    /// unpause runs once per clearing.
    /// </summary>
    bool PlayOnce = false;

    //최대 라인, 베팅금액의 DB값 얻는 메소드.
    public static double[] bettingMoney
    {
        get { return _inst.levelBettingArray; }
    }
    public static int stageMaxLine
    {
        get { return _inst.dbMaxLine; }
    }

    #region 슬롯 게임 초기화
    void Start()
    {
        // The listeners are registered before the SendSlotStart event below is fired; otherwise
        // the self-invoked event would reach no handler here.
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotPlayBGM, OnSlotPlayBGM);

        // Status reply: puts balance, level, star points, mileage and the VIP class into the top
        // view and stores the class in GlobalVariables.
        DBManager.Instance.Status((PririlinUserInfo p) =>
        {
            CommonTopView.Instance.SetMyCoin(p.balance,0);
            CommonTopView.Instance.SetLevel(p.level, p.exp);
            CommonManager.Instance.m_TopView.SetStarPoint(p.point, (float)p.mileage, (float)p.max_mileage);

            GlobalVariables.starclass = p.bigman_class;
            CommonManager.Instance.m_TopView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(GlobalVariables.starclass));
        });

        EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotWebCommunications, new object[] { SlotCallBackType.SendSlotStart });// 서버와 통신 커넥션 기능 테스트
    }

    void OnDestroy()
    {
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotPlayBGM, OnSlotPlayBGM);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
    }
    #endregion

    #region 슬롯 게임 통신
    // 게임 시작시 SlotGameStart 메서드
    public void SendSlotStart()
    {
        DBManager.Instance.GetSlotStart((SlotStartPacket packet) =>
        {
            // The stage number and the player level select the local table rows. The packet is
            // broadcast only after the limits are loaded, so RecvSlotStart listeners can read
            // bettingMoney and stageMaxLine. This method only ever returns true.
            bool recvSuccess = GetSlotLocalDBData((int)SlotGameController.currentStageName, GameInfoManager.Instance.UserInfo.level);
            if (recvSuccess)
            {
                BriredorDebug.Log("### Callback Data :: SlotStart ");
                EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotWebCommunications, new object[] { SlotCallBackType.RecvSlotStart, packet });
            }
        },(int)SlotGameController.currentStageName);
    }

    // 로컬 DB에서 라인, 참가베팅금 받아오는 메서드
    public static bool GetSlotLocalDBData(int stageNum, int level)
    {
        _inst.dbMaxLine = (int)_inst.LocalDBData.GetMaxLines(stageNum);

        var bettingList = _inst.LocalDBData.GetAbleBetByLevel(level);
        // The array is sized from the list, so an empty list gives an empty array, and any index
        // into bettingMoney then throws.
        _inst.levelBettingArray = new double[bettingList.Count];
        for (int i = 0; i < bettingList.Count; i++)
        {
            _inst.levelBettingArray[i] = bettingList[i];
        }
        return true;
    }

    // 게임도중 새로 얻는 라인, 금액의 조건성이 충족시 
    public void SendSlotSpin()
    {
        // Sends the line count and per-line bet held in SlotGameController; the reply packet is
        // rebroadcast unchanged as RecvSlotSpin.
        DBManager.Instance.SendSpin((SpinPacket packet) =>
        {
            EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotWebCommunications, new object[] { SlotCallBackType.RecvSlotSpin, packet });
        }, SlotGameController.curLineNum, SlotGameController.curBetMoney);
    }
    #endregion

    #region 이벤트 관리자 이벤트 리스닝 자리
    void OnSlotWebCommunication(EventManager.EVENTTYPE type, params object[] pars)
    {
        // This class fires RecvSlotStart and RecvSlotSpin on the same event type, so those come
        // back here and match no case in the switch.
        SlotCallBackType _TempType = (SlotCallBackType)(int)pars[0];

        switch (_TempType)
        {
            case SlotCallBackType.SendSlotStart:// 슬롯 시작시 서버와 통신, 메세지 핸들러를 통해 배패값을 받아오는 역할
                SendSlotStart();
                break;
            case SlotCallBackType.SendSlotSpin:// 슬롯 스핀시 서버와 통신, 메세지 핸들러를 통해 배패값을 받아오는 역할
                SendSlotSpin();
                break;
        }
    }

    void OnSlotPlayBGM(EventManager.EVENTTYPE type, params object[] pars)
    {
        // pars holds Play or Stop, a stage id (1, 2, 9 and 10 get reel sound effects) and, for
        // Play only, a sub-game flag.
        SlotBGMType BGMType = (SlotBGMType)(int)pars[0];
        int eventType = (int)pars[1];

        switch (BGMType)
        {
            case SlotBGMType.Play:
                bool SubGameOn = (bool)pars[2];
                Debug.Log("##### sound isBGMLoop : " + isBGMLoop);
                // The two branches differ only in the numbers passed to the sound calls. The
                // sub-game branch uses 1.0f and 1.1f for effects and 1.1f as the last BGM
                // argument, except when starting the Hounted_House BGM; the other branch uses
                // float.MaxValue and 1.0f.
                if (!SubGameOn)
                {
                    if (eventType == 1)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", float.MaxValue, float.MaxValue);
                    else if (eventType == 2)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", float.MaxValue, float.MaxValue);
                    else if (eventType == 9)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", float.MaxValue, float.MaxValue);
                    else if (eventType == 10)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", float.MaxValue, float.MaxValue);
                    else
                    {
                        // When both effects and music are muted, the method returns before
                        // isBGMLoop is set, so a later Play event still starts the BGM instead of
                        // unpausing it.
                        if (!isBGMLoop)
                        {
                            if (SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                return;

                            isBGMLoop = true;
                            // 홀리하우스만 사운드 크기가 달라서 설정함
                            if (SlotGameController.currentStageName == SlotStageName.Hounted_House)
                            {
                                SoundManager.StartBGM(slotStageBGM, true, 0.2f, 1.0f);
                            }
                            else
                            {
                                SoundManager.StartBGM(slotStageBGM, true, 1.0f, 1.0f);
                            }
                            Debug.Log("##### Sound play startbgm");
                        }
                        else
                        {
                            if (SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                return;
                            SoundManager.UnPauseBGM(slotStageBGM, 1.0f, 1.0f);
                            Debug.Log("##### Sound play unpausebgm");
                        }
                    }
                }
                else
                {
                    if (eventType == 1)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_5_Sound", "Slot_Stage", 1.0f, 1.1f);
                    else if (eventType == 2)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_4_Sound", "Slot_Stage", 1.0f, 1.1f);
                    else if (eventType == 9)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_8_Sound", "Slot_Stage", 1.0f, 1.1f);
                    else if (eventType == 10)
                        SoundManager.PlayCappedSFX("Slot_Reel_Stage_6_Sound", "Slot_Stage", 1.0f, 1.1f);
                    else
                    {
                        if (!isBGMLoop)
                        {
                            if (SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                return;
                            isBGMLoop = true;
                            // 홀리하우스만 사운드 크기가 달라서 설정함
                            if (SlotGameController.currentStageName == SlotStageName.Hounted_House)
                            {
                                SoundManager.StartBGM(slotStageBGM, true, 0.2f, 1.0f);
                            }
                            else
                            {
                                SoundManager.StartBGM(slotStageBGM, true, 1.0f, 1.1f);
                            }
                        }
                        else
                        {
                            if (SoundManager.Instance.mutedSFX && SoundManager.Instance.mutedMusic)
                                return;
                            SoundManager.UnPauseBGM(slotStageBGM, 1.0f, 1.1f);
                        }
                    }
                }
                break;

            case SlotBGMType.Stop:
                // Stop mirrors Play: the four reel-effect ids stop all effects, and any other id
                // only pauses the BGM so that a later Play can resume it.
                if (eventType == 1 || eventType == 2 || eventType == 9 || eventType == 10)
                {
                    SoundManager.StopSFX();
                }
                else
                {
                    SoundManager.PauseBGM(slotStageBGM);
                }
                Debug.Log("pauseBGM : " + eventType);
                break;
        }

    }
    #endregion

    public static bool PlayBGMOnce
    {
        // Write-only switch; SlotUIController.Spin sets it to false so that Update may unpause the
        // BGM again.
        set { _inst.PlayOnce = value; }
    }

    void Update()
    {
        // Runs every frame and skips the four effect-based stage ids. While music is muted, it
        // pauses the BGM each frame and clears PlayOnce. Once music is back on, the first frame
        // with muteAudio set unpauses it a single time, with 1.1f as the last argument during free
        // spins.
        if (SoundManager.Instance.mutedMusic == true)
        {
            if (GlobalVariables.SlotStageID != 1 &&
               GlobalVariables.SlotStageID != 2 &&
               GlobalVariables.SlotStageID != 9 &&
               GlobalVariables.SlotStageID != 10)
            {
                PlayOnce = false;
                SoundManager.PauseBGM(slotStageBGM);
            }
        }
        else
        {
            if (GlobalVariables.SlotStageID != 1 &&
            GlobalVariables.SlotStageID != 2 &&
            GlobalVariables.SlotStageID != 9 &&
            GlobalVariables.SlotStageID != 10 &&
            SlotGameController.muteAudio &&
            !PlayOnce)
            {
                PlayOnce = true;
                if (!SlotGameController.freeSpining)
                {
                    SoundManager.UnPauseBGM(slotStageBGM, 1.0f, 1.0f);
                }
                else
                {
                    SoundManager.UnPauseBGM(slotStageBGM, 1.0f, 1.1f);
                }
            }
        }
    }
}
