/*
 * Defines the serializable data shapes for slot-machine server replies (mini-game commit, bonus
 * list, lobby, start, spin, goods purchase and jackpot pool) and, in ReelLine, the animation of
 * one reel column made of four items. A reel is loaded with a rolling symbol list and three stop
 * symbols, set spinning with StartReel and told to stop with StopReel, after which Update drives
 * RollingReel through its states each frame. On stopping it keeps scrolling until the three stop
 * symbols land in rows 1–3, drops them 72 units, bounces them back up, snaps them into place,
 * raises SpecialBoxEffect events for high symbols and reports its line number through
 * reelLineStopCallBack. ClearReelLine resets the loaded lists between spins, and SlotItemEffect
 * events from EventManager highlight rows, restore icons or randomise them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/* 슬롯 미니게임 commit 패킷 */
[System.Serializable]
public class MiniGameResult
{
    /// <summary>
    /// These two amounts are what MiniGameCommitPacket holds in its data field.
    /// </summary>
    public double balance;
    public double earned_money;
}
/// <summary>
/// Carries balance and earned_money twice: once directly and once inside the nested MiniGameResult.
/// </summary>
[System.Serializable]
public class MiniGameCommitPacket : MonoBehaviour
{
    public double balance;
    public double earned_money;
    public MiniGameResult data;
}

/* 슬롯 보너스 */
[System.Serializable]
public class Bonusdata
{
    public int      id;                        // 진급 보너스 goods id
    public string   name;                    // 진급 보너스 종류 명칭
    public int      priority;                // 진급 보너스 정렬 시퀀스
    public int      unlock_level;            // 진급 보너스 해금 레벨
    public string   url;                    // 진급 보너스 url
    public int      condition;                // 진급 보너스 조건
    public int      free_paid;                // 진급 보너스 무료/유료 구분
    public double   price;                    // 진급 보너스 가격
    public string   version;                // 진급 보너스 리소스 버전 정보
    public string   product_name;            // 진급 보너스 게임 리소스 폴더 이름
}
[System.Serializable]
public class SlotBonusPacket
{
    public Bonusdata[] game_list;
}

/* 슬롯 lobby pack */
[System.Serializable]
public class SlotLobbyPacket : MonoBehaviour
{
    /// <summary>
    /// One amount per jackpot pool; JackpotInfoPacket declares the same field with the same type.
    /// </summary>
    public double[] grand_jackpot_pool;
    public int[] slot_priority;
}

/* 슬롯 START_SLOT pack */
[System.Serializable]
public class BonusGameInfo
{
    public double   bet_money;                // 배팅 금액
    public int      game_id;                // 게임 클래스 id. 없으면 0
}
[System.Serializable]
public class SlotStartPacket
{
    public double                grand_jackpot_amount;        // 대박잭팟 현재 총 금액
    public FreeSpinInfo          free_spin_info;            // 슬롯 프리스핀 관련 정보
    public int                   last_line_bet;                // 배팅?
    public int                   max_bet;                    // 최대 배팅액
    public int                   min_bet;                    // 최소 배팅액
    public int                   slot_game_id;                // 미니게임 클래스 아이디
    public BonusGameInfo         minigame_info;            // 미니게임 정보
    /// <summary>
    /// Separate from SpinPacket.FreeSpinInfo: the amounts here are long, and there are no
    /// multiplier fields.
    /// </summary>
    public class FreeSpinInfo
    {
        public int               bet_line;             //배팅한 라인 수
        public long              bet_money;            //배팅한 금액
        public int               count;                //남은 프리스핀 횟수
        public int               total_count;          //프리스핀 초기 수
        public long              total_money;          //프리스핀 당첨한 금액
    }
}

/* 슬롯 SPIN pack */
[System.Serializable]
public class SpinPacket
{
    public double                    balance;                      //잔액
    public bool                        current_is_free_spin;         //프리 스핀 인지 여부
    public double                    exp;                          //경험치
    public int                       freespin_count;               //남은 프리 스핀
    public double                    grand_jackpot_amount;         //대박잭팟 금액                      
    /// <summary>
    /// Uses the same element type as normal_match, so each jackpot hit carries payline, symbol,
    /// count, winmoney and box indexes.
    /// </summary>
    public Normal[]                 jackpot_match;                  //대박잭팟인지 3계열 이미지. 당첨라인이먼저오고 나머지라인빈칸
    public double                    mileage;                      //마일리지
    public double                    origin_win_coins;             //총 당첨 코인
    public double                    point;                        //포인트
    /// <summary>
    /// Jagged arrays, so inner lengths may differ. Each inner int[] matches what
    /// ReelLine.SetReelComposition and SetStopReel accept for a single reel.
    /// </summary>
    public int[][]                   reel_composition;                // 릴별 또는 최종릴그림을 표현하고자하는 중첩된 int형 배열
    public int[][]                   reel_stops;                      // 릴별 또는 최종릴그림을 표현하고자하는 중첩된 int형 배열
    public double                    win_money_sum;               //총당첨금액
    public int[][]                   scatter_match;                  //스캐터 당첨시나오는 그림들
    public Normal[]                 normal_match;                    //일반 당첨
    public Bonus                     bonus_match;                  //보너스 당첨
    public LevelUp                   level_up;                    //레벨 업
    public FreeSpinInfo              free_spin_information;       //프리스핀 관련 정보
    public class Normal
    {
        public int                   payline;                        // 당첨 라인
        public int                   symbol;                         // 이미지 table의 array 위치
        public int                   count;                          // 겹쳐지는 이미지 수. 트리플 트리플 쿼드로플 파이브
        public double                winmoney;                     // 당첨 금액
        /// <summary>
        /// Untyped ArrayList, so its elements come out as object and must be cast when read.
        /// </summary>
        public ArrayList             mArrBoxIndex;                  // 당첨박스이미지 인덱스
    }
    public class JackpotInfo
    {
        public int                   payline;                      // 당첨 라인
        public int                   symbol;                       // 이미지 table의 array 위치
        public int                   count;                        // 겹쳐지는 이미지 수. 트리플 트리플 쿼드로플 파이브
        public double                winmoney;                     // 당첨 금액
    }
    /// <summary>
    /// Unlike SlotStartPacket.FreeSpinInfo, this version uses double amounts and adds multiply and
    /// max_multiply.
    /// </summary>
    public class FreeSpinInfo
    {
        public int                   bet_line;                     //배팅한 라인 수
        public double                bet_money;                    //배팅한 금액
        public int                   count;                        //남은 프리스핀 횟수
        public int                   multiply;                     //프리스핀 배수
        public int                   total_count;                  //프리스핀 초기 수
        public double                total_money;                  //프리스핀 당첨한 금액
        public int                   max_multiply;                 //프리스핀 최대 배수
    }
    public class Bonus
    {
        public int[]                 bonus_selected;                 // 유저선택중이면-1,유저가 선택한 gift or prize 대신배당. -1 은 선택중
        public int[][]               columns;                        // 자리차지하는 이미지 숫자표기시  지워질 이미지 숫자
        public int                   payline;                        // 당첨 라인
        public ArrayList             mArrBoxIndex;                  // 당첨박스이미지 인덱스
    }
    public class LevelUp
    {
        public double                bonus_coins;                  //level 보상 코인
        public int                   before_level;                  //level
        public int                   new_level;                  //level
        public int                   slot_max_bet;                  //level 보상 max_bet
        public int                   time_bonus;                  //level 시간 보너스
    }
}

/* 슬롯 BUY_SLOT_GOODS pack */
[System.Serializable]
public class BuyGoodPacket
{
    public int                      bigman_class;                    // 상점 클래스 id
    public double                    balance;                        // 구입 후 잔액
    public double                    total_coins;                     //총 보유금액
    public double                    point;                          // 현재 포인트
    public int                      result_code;                     // 결과 코드
    public string                   result_message;                  // 결과 메시지
}

/* 슬롯 jackpotInfo pack */
[System.Serializable]
public class JackpotInfoPacket 
{
    public double[] grand_jackpot_pool;
}

/* 프론트릴 pack */
#region Front Reel
public class ReelLine : MonoBehaviour
{
    /// <summary>
    /// Raised once per completed stop with the reel's position, 1 to 5, taken from reelLineNum. A
    /// reel left at None stops without raising it.
    /// </summary>
    public delegate void reelLineStop(int index);
    public event reelLineStop reelLineStopCallBack;
    /// <summary>
    /// Must be ReelLine1 to ReelLine5 for stop callbacks to fire and for SetNormalIcon events,
    /// which compare its integer value with the line index they carry.
    /// </summary>
    public ReelLineNumber reelLineNum = ReelLineNumber.None;    
    /// <summary>
    /// Drives RollingReel: StartReel, StopReelReadyAndSpin and StopReelEnd each have a branch.
    /// Update skips the reel only while the state is NONE.
    /// </summary>
    [System.NonSerialized]
    public reelState slotreelState; 
    /// <summary>
    /// The four items that cycle through the window. Every loop assumes exactly four, and Start
    /// reads the positions of items 1 to 3.
    /// </summary>
    public ReelItem[] slotReelItem = new ReelItem[4];
    /// <summary>
    /// Symbols shown while free spinning, taken in turn by compositionIndex. SetReelComposition
    /// appends to this list and only ClearReelLine empties it.
    /// </summary>
    private List<int> reelComposition = new List<int>();
    /// <summary>
    /// The three symbols the reel must land on, bottom row first. StopReel needs at least three
    /// entries here, because the stop phase reads indexes 0, 1 and 2.
    /// </summary>
    public List<int> stopReel = new List<int>();
    private int compositionIndex;
    /// <summary>
    /// Units subtracted from every item's local y each frame.
    /// </summary>
    private float rollingSpeed = 60.0f;
    private float reelItemp1Yvalue;
    private float reelItemp2Yvalue;
    private float reelItemp3Yvalue;
    private float reelItemp4Yvalue;
    /// <summary>
    /// stopInertiaUpPos tracks how far the bounce has risen. The stop places each matched row 72
    /// below its target, and StopReelEnd raises all items 12 per frame, so six frames (0, 12 … 72)
    /// bring them back before the snap.
    /// </summary>
    private float stopInertiaUpPos = 0.0f;
    private float stopInertiaDownPos = 72.0f;
    private float inertiaDownValue = 12.0f;
    /// <summary>
    /// findItem counts wraps during the stop phase; wraps 0 to 2 receive stop symbols.
    /// findItemIndex is the item that received stopReel[0], or -1 before any item has.
    /// </summary>
    private int findItem;
    private int findItemIndex = -1;
    /// <summary>
    /// For each row 0 to 2, the item holding that row's stop symbol. Set when the stop commits and
    /// read by SetNormalIcon to highlight a row.
    /// </summary>
    public int[] findIconIndex = new int[3];

    
    public GameObject nearMissAniObject;
    public GameObject bonusAniObject;
    public GameObject scatterAniObject;
    bool bonusReelStopIcon = false;

    private int scatterCount;
    private int bonusCount;
    int randomIcon;

    void Awake()
    {
        // Paired with the removal in OnDestroy, so a destroyed reel no longer receives
        // SlotItemEffect events.
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotItemEffect, OnSlotItemEffect);
    }

    void OnDestroy()
    {
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotItemEffect, OnSlotItemEffect);
    }


    /// <summary>
    /// Records row heights from the scene layout. Row 1 is fixed at 0 and rows 2 to 4 come from
    /// items 1 to 3, and reelItemp2Yvalue doubles as the row spacing used for wrapping.
    /// </summary>
    void Start()
    {
        reelItemp1Yvalue = 0;
        reelItemp2Yvalue = slotReelItem[1].transform.GetLocalPositionY();
        reelItemp3Yvalue = slotReelItem[2].transform.GetLocalPositionY();
        reelItemp4Yvalue = slotReelItem[3].transform.GetLocalPositionY();
        ClearReelLine();
    }

    void Update()
    {
        if(slotreelState != reelState.NONE)
            RollingReel();
    }

    public void StartReel()
    {
        // Only switches state; the motion happens in Update, using whatever reelComposition
        // currently holds.
        slotreelState = reelState.StartReel;
    }

    public void NearMissAni(bool nearMiss = false)
    {
        nearMissAniObject.SetActive(nearMiss);
        bonusReelStopIcon = nearMiss;
    }

    public void StopReel()
    {
        // The stop is not immediate: the reel keeps rolling until three wraps have received
        // stopReel's symbols and reached their rows.
        slotreelState = reelState.StopReelReadyAndSpin;
    }

    public void SetReelComposition(int[] array)
    {
        // Appends rather than replaces, so ClearReelLine must run between spins or old symbols
        // stay in the cycle.
        foreach (int num in array)
        {
            reelComposition.Add(num);
        }
    }

    public void SetStopReel(int[] array)
    {
        // Appends as well, so a second call without ClearReelLine leaves the earlier three stop
        // symbols at indexes 0 to 2.
        foreach (int num in array)
        {
            stopReel.Add(num);
        }
    }

    private void RollingReel()
    {
        // Called every frame by Update. Each branch moves all four items.
        if (slotreelState == reelState.StartReel)
        {
            // Items move down by rollingSpeed, and one that falls a full row spacing below 0 jumps
            // to the top row plus its overshoot. Example: with a spacing of 150 and a top of 450,
            // an item at -140 moves to -200, overshoots by 50 and lands at 400, keeping its gap to
            // its neighbours.
            float cutPostion = 0;
            for (int a = 0; a < 4; a++)
            {
                Vector3 pos = slotReelItem[a].transform.localPosition;
                pos.y -= rollingSpeed;
                if (pos.y <= -reelItemp2Yvalue)
                {
                    cutPostion = pos.y + reelItemp2Yvalue;
                    pos.y = reelItemp4Yvalue + cutPostion;
                    // Each wrapped item takes the next composition symbol. With an empty list its
                    // image is left unchanged.
                    if (reelComposition.Count > 0)
                    {
                        if (compositionIndex >= reelComposition.Count - 1)
                            compositionIndex = 0;
                        slotReelItem[a].ChangeImage(reelComposition[compositionIndex]);
                        compositionIndex++;

                    }
                }
                slotReelItem[a].transform.localPosition = pos;
            }
        }
        else if (slotreelState == reelState.StopReelReadyAndSpin)
        {
            // Same scrolling as the start branch, except that wrapped items are fed the stop
            // symbols in order instead of the composition.
            float cutPostion = 0;
            for (int a = 0; a < 4; a++)
            {
                Vector3 pos = slotReelItem[a].transform.localPosition;
                pos.y -= rollingSpeed;
                if (pos.y <= -reelItemp2Yvalue)
                {
                    cutPostion = pos.y + reelItemp2Yvalue;
                    pos.y = reelItemp4Yvalue + cutPostion;
                    // The first three wraps get stopReel[0..2] and their row number. Later wraps
                    // show -1 until the item that got stopReel[0] comes round again, which
                    // restarts the sequence.
                    if(findItem < 3)
                    {
                        if(findItemIndex < 0)
                            findItemIndex = a;

                        slotReelItem[a].ChangeImage(stopReel[findItem]);
                        slotReelItem[a].SetReelIndex(findItem);
                    }
                    else
                    {
                        slotReelItem[a].ChangeImage(-1);
                        slotReelItem[a].SetReelIndex(-1);

                        //첫출력에서 나오는 아이템 부터 확인
                        if(findItemIndex == a)
                        {
                            findItem = 0;
                            findItemIndex = -1;
                        }
                    }
      
                    // Counts every wrap, including the -1 ones, so findItem reaches 3 once the
                    // three stop symbols are placed.
                    findItem++;
                }
                slotReelItem[a].transform.localPosition = pos;
            }
            //총 3개 아이템이 돌았으면 멈추는 리스트로 이동 
            if (findItemIndex >= 0 && findItem >= 3)
            {
                // Checked once the item holding the first stop symbol has scrolled down to row 1
                // (y at or below 0). Rows are then matched by position band and symbol.
                if (slotReelItem[findItemIndex].transform.localPosition.y <= 0)
                {
                    Vector3[] copyPos = new Vector3[4];
                    // Counts items found in their target band. The stop commits as soon as three
                    // have matched; while fewer have, the search counters are cleared, so the next
                    // wraps assign the stop symbols again.
                    int resetMaxCount = 0;
                    for(int a = 0; a < 4; a++)
                    {
                        copyPos[a] = slotReelItem[a].transform.localPosition;
                        //멈추는 영역
                        // 상단 랜덤 아이템인 경우
                        if (slotReelItem[a].GetItemIndex() == -1)
                        {
                            // The -1 item is placed just under the top row; the bounce lifts it
                            // past the top and the snap then sets it to the top exactly.
                            copyPos[a].y = reelItemp4Yvalue - inertiaDownValue;
                        }
                        // 첫번째 아이템 멈추는 위치
                        else if (copyPos[a].y >= -reelItemp2Yvalue && copyPos[a].y <= 0 && slotReelItem[a].GetItemIndex() == stopReel[0])
                        {
                            findIconIndex[0] = a;
                            // Each matched row is placed stopInertiaDownPos (72) below its target
                            // so that StopReelEnd can raise it back.
                            copyPos[a].y = -stopInertiaDownPos;
                            resetMaxCount++;
                        }
                        // 두번째 아이템 멈추는 위치
                        else if (copyPos[a].y >= 0 && copyPos[a].y <= reelItemp2Yvalue && slotReelItem[a].GetItemIndex() == stopReel[1])
                        {
                            findIconIndex[1] = a;
                            copyPos[a].y = reelItemp2Yvalue - stopInertiaDownPos;
                            resetMaxCount++;
                        }
                        // 세번째 아이템 멈추는 위치
                        else if (copyPos[a].y >= reelItemp2Yvalue && copyPos[a].y <= reelItemp3Yvalue && slotReelItem[a].GetItemIndex() == stopReel[2])
                        {
                            findIconIndex[2] = a;
                            copyPos[a].y = reelItemp3Yvalue - stopInertiaDownPos;
                            resetMaxCount++;
                        }
                        //멈추는 영역이 아니면
                        if (resetMaxCount <= 2)
                        {
                            findItem = 0;
                            findItemIndex = -1;
                        }
                        else
                        {
                            for(int item = 0; item < 4; item++)
                                slotReelItem[item].transform.localPosition = copyPos[item];
                            slotreelState = reelState.StopReelEnd;
                        }
                    }
                }
            }
        }
        else if (slotreelState == reelState.StopReelEnd)
        {
            //인식 이펙트가 완료 되면 이펙트 종료
            if (stopInertiaDownPos <= stopInertiaUpPos)
            {
                // The bounce is finished: every item is snapped to its exact row, and -1 items go
                // to the top row.
                Vector3[] copyPos = new Vector3[4];                
                for (int a = 0; a < 4; a++)
                {
                    copyPos[a] = slotReelItem[a].transform.localPosition;
                    // 상단 아이템
                    if (slotReelItem[a].GetItemIndex() == -1)
                    {
                        copyPos[a].y = reelItemp4Yvalue;
                    }
                    // 첫번째 아이템 멈추는 위치
                    else if (copyPos[a].y >= -reelItemp1Yvalue && copyPos[a].y <= reelItemp1Yvalue && slotReelItem[a].GetItemIndex() == stopReel[0])
                    {
                        copyPos[a].y = reelItemp1Yvalue;
                    }
                    // 두번째 아이템 멈추는 위치
                    else if (copyPos[a].y > reelItemp1Yvalue && copyPos[a].y <= reelItemp2Yvalue && slotReelItem[a].GetItemIndex() == stopReel[1])
                    {
                        copyPos[a].y = reelItemp2Yvalue;
                    }
                    // 세번째 아이템 멈추는 위치
                    else if (copyPos[a].y > reelItemp2Yvalue && copyPos[a].y <= reelItemp3Yvalue && slotReelItem[a].GetItemIndex() == stopReel[2])
                    {
                        copyPos[a].y = reelItemp3Yvalue;
                    }
                    slotReelItem[a].transform.localPosition = copyPos[a];
                }
                // The state leaves StopReelEnd before the effects and callback run, so they fire
                // only once per stop.
                slotreelState = reelState.StopReel;
                for(int index = 0; index < slotReelItem.Length; index++)
                {
                    // Items with a symbol index of 12 or more that hold a stop row raise
                    // SpecialBoxEffect. The slot number is itemEffectIndex plus the row, e.g. 10 +
                    // 2 = 12 for the third row of an item whose base is 10.
                    if(slotReelItem[index].GetItemIndex() >= 12 && slotReelItem[index].reelIndex > -1)
                    {
                        int itemIndex = slotReelItem[index].itemEffectIndex + slotReelItem[index].reelIndex;
                        EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotItemEffect, ItemEffectOption.SpecialBoxEffect, itemIndex, true);
                    }
                }
                if (reelLineNum == ReelLineNumber.ReelLine1)
                {
                    if (reelLineStopCallBack != null)
                        reelLineStopCallBack(1);
                }
                    
                else if (reelLineNum == ReelLineNumber.ReelLine2)
                {
                    if (reelLineStopCallBack != null)
                        reelLineStopCallBack(2);
                }
                else if (reelLineNum == ReelLineNumber.ReelLine3)
                {
                    if (reelLineStopCallBack != null)
                        reelLineStopCallBack(3);
                }
                else if (reelLineNum == ReelLineNumber.ReelLine4)
                {
                    if (reelLineStopCallBack != null)
                        reelLineStopCallBack(4);
                }
                else if (reelLineNum == ReelLineNumber.ReelLine5)
                {
                    if (reelLineStopCallBack != null)
                        reelLineStopCallBack(5);
                }   
            }
            else //인식하지 못하면 위아래로 움직임
            {
                // Bounce step: raise all items by inertiaDownValue and add it toward the 72-unit
                // target.
                stopInertiaUpPos += inertiaDownValue;
                Vector3[] pos = new Vector3[4];
                for (int a = 0; a < 4; a++)
                {
                    pos[a] = slotReelItem[a].transform.localPosition;
                    pos[a].y += inertiaDownValue;
                    slotReelItem[a].transform.localPosition = pos[a];
                }
            }
        }
    }
    
    /// <summary>
    /// Must run between spins, because SetReelComposition and SetStopReel append, and because a
    /// counter left at 72 would make the next StopReelEnd snap without bouncing.
    /// </summary>
    public void ClearReelLine()
    {
        stopReel.Clear();
        reelComposition.Clear();

        stopInertiaUpPos = 0.0f;
        scatterCount = 0;
        bonusCount = 0;
    }

    public void ClearLineEffect()
    {
        SetScatterEffectShow(false);
        SetBonusEffectShow(false);
    }

    /// <summary>
    /// Listener for SlotItemEffect. pars[0] selects the option and the later entries depend on it;
    /// options with no case here, including the SpecialBoxEffect this class raises, do nothing.
    /// </summary>
    void OnSlotItemEffect(EventManager.EVENTTYPE type, params object[] pars)
    {
        ItemEffectOption item = (ItemEffectOption)pars[0];
        switch (item)
        {
            case ItemEffectOption.SetNormalIcon:
                {
                    // SetNormalIcon: pars[1] is the line number matched against reelLineNum,
                    // pars[2] the row 0 to 2 looked up in findIconIndex, pars[3] turns the effect
                    // on or off, and pars[4] says whether to play the win sound.
                    int lineindex = (int)pars[1];
                    int line1Index = (int)pars[2];
                    bool onoff = (bool)pars[3];
                    bool soundeOnoff = (bool)pars[4];
                    if ((int)reelLineNum == lineindex)
                    {
                        slotReelItem[findIconIndex[line1Index]].RealLineEffect(onoff);
                        if (soundeOnoff == true)
                        {
                            // The sound follows the symbol index: 7 or below share one clip, 8, 9
                            // and 10 each have their own, 12 is jackpot, 13 scatter, 14 bonus and
                            // 15–16 wild. 11 and values above 16 play nothing.
                            if (slotReelItem[findIconIndex[line1Index]].GetItemIndex() <= 7)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_7", "Slot_Win");
                            }
                            else if (slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 8)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_8", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 9)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_9", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 10)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Icon_Normal_10", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 12)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Jackpot_Icon_Sound", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 13)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Scatter_Icon_Sound", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 14)
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Bounus_Icon_Sound", "Slot_Win");
                            }
                            else if(slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 15 || slotReelItem[findIconIndex[line1Index]].GetItemIndex() == 16)//wild icon
                            {
                                SoundManager.PlayCappedSFX("Slot_Win_Wild_Icon_Sound", "Slot_Win");
                            }
                        }
                        else
                            SoundManager.StopSFX();
                        
                        

                    }
                }
                break;
            case ItemEffectOption.ClearIconEffect:
                {
                    // ClearIconEffect checks no line index, so every reel reactivates all four
                    // items and stops effects.
                    for (int i = 0; i < 4; i++)
                    {
                        slotReelItem[i].ItemSetActive(true);
                    }
                    SoundManager.StopSFX();
                }
                break;
            case ItemEffectOption.SetRandomStart:
                {
                    for(int i = 0; i < 4; i++)
                    {
                        // Unity's integer Random.Range excludes its upper bound, so the indices
                        // run from 0 to m_RollCntIdx - 2.
                        randomIcon = UnityEngine.Random.Range(0, RouletteIconEffect.m_RollCntIdx - 1);                        
                        slotReelItem[i].ChangeImage(RouletteIconEffect.m_RollIndex[randomIcon]);
                    }
                }
                break;
        }
    }
    
    public void SetBonusEffectShow(bool bChildShow)
    {
        // Showing activates the object first and then plays its child particles. Hiding clears the
        // children before deactivating.
        if (bChildShow)
        {
            bonusAniObject.SetActive(bChildShow);

            ParticleSystem[] ps = bonusAniObject.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem p in ps)
            {
                p.Play();
            }

        }
        else
        {
            ParticleSystem[] ps = bonusAniObject.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem p in ps)
            {
                p.Clear();
            }

            bonusAniObject.SetActive(bChildShow);
        }
    }

    public void SetScatterEffectShow(bool bChildShow)
    {
        // Unlike the bonus object, the scatter object may be unassigned; a null reference turns
        // both calls into no-ops.
        if(scatterAniObject != null)
        {
            if (bChildShow)
            {
                scatterAniObject.SetActive(bChildShow);

                ParticleSystem[] ps = scatterAniObject.GetComponentsInChildren<ParticleSystem>();

                foreach (ParticleSystem p in ps)
                {
                    p.Play();
                }

            }
            else
            {
                ParticleSystem[] ps = scatterAniObject.GetComponentsInChildren<ParticleSystem>();

                foreach (ParticleSystem p in ps)
                {
                    p.Clear();
                }

                scatterAniObject.SetActive(bChildShow);
            }
        }
    }
}

#endregion
