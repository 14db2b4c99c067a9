using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the sound clip names as constants. Each summary gives the sound's catalogue number and its
/// Korean description.
/// </summary>
public class BlackjackSoundController : GameObjectSingleton<BlackjackSoundController>
{
    /// <summary>
    /// BGM
    /// </summary>
    public const string BlackJack_Table_BGM = "bgm_theme_jazz";

    /// <summary>
    /// 555_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Sit_Button = "BlackJack_Table_Sit_Button";

    /// <summary>
    /// 556_버튼_음향_로비
    /// </summary>
    public const string BlackJack_Table_GotoLobby_Button = "BlackJack_Table_GotoLobby_Button";

    /// <summary>
    /// 563_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Chip_Select = "BlackJack_Table_Chip_Select";

    /// <summary>
    /// 565_칩_음향
    /// </summary>
    public const string BlackJack_Table_Bet_Sound = "BlackJack_Table_Bet_Sound";

    /// <summary>
    /// 566_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Clear_Button = "BlackJack_Table_Clear_Button";

    /// <summary>
    /// 567_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Deal_Button = "BlackJack_Table_Deal_Button";

    /// <summary>
    /// 568_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Double_Button = "BlackJack_Table_Double_Button";

    /// <summary>
    /// 569_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Split_Button = "BlackJack_Table_Split_Button";

    /// <summary>
    /// 570_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Stand_Button = "BlackJack_Table_Stand_Button";

    /// <summary>
    /// 571_버튼_음향
    /// </summary>
    public const string BlackJack_Table_Hit_Button = "BlackJack_Table_Hit_Button";

    /// <summary>
    /// 574_메인게임_효과음_10초타이머클릭
    /// </summary>
    public const string BlackJack_Table_Bet_Wating_Time = "BlackJack_Table_Bet_Wating_Time";

    /// <summary>
    /// 579_메인게임_딜러_카드나누기_효과음_딜러_유저1
    /// </summary>
    public const string BlackJack_Table_Deal_Card_1_Sound = "BlackJack_Table_Deal_Card_1_Sound";

    /// <summary>
    /// 580_메인게임_딜러_카드나누기_효과음_유저2
    /// </summary>
    public const string BlackJack_Table_Deal_Card_2_Sound = "BlackJack_Table_Deal_Card_2_Sound";

    /// <summary>
    /// 581_메인게임_딜러_카드나누기_효과음_유저3
    /// </summary>
    public const string BlackJack_Table_Deal_Card_3_Sound = "BlackJack_Table_Deal_Card_3_Sound";

    /// <summary>
    /// 582_메인게임_딜러_카드나누기_효과음_유저4
    /// </summary>
    public const string BlackJack_Table_Deal_Card_4_Sound = "BlackJack_Table_Deal_Card_4_Sound";

    /// <summary>
    /// 583_메인게임_딜러_카드나누기_효과음_유저5
    /// </summary>
    public const string BlackJack_Table_Deal_Card_5_Sound = "BlackJack_Table_Deal_Card_5_Sound";

    /// <summary>
    /// 584_메인게임_딜러_효과음_카드오픈_유저2~5
    /// </summary>
    public const string BlackJack_Table_Open_Card_1_Sound = "BlackJack_Table_Open_Card_1_Sound";

    /// <summary>
    /// 585_메인게임_딜러_효과음_카드오픈_딜러
    /// </summary>
    public const string BlackJack_Table_Open_Card_2_Sound = "BlackJack_Table_Open_Card_2_Sound";

    /// <summary>
    /// 586_메인게임_효과음_SidebetClick(인슈런스YESClick)
    /// </summary>
    public const string BlackJack_Table_Insurance_Yes_Button = "BlackJack_Table_Insurance_Yes_Button";

    /// <summary>
    /// 587_메인게임_효과음_인슈런스Pay
    /// </summary>
    public const string BlackJack_Table_Insurance_No_Button = "BlackJack_Table_Insurance_No_Button";

    /// <summary>
    /// 588_메인게임_효과음_블랙잭발동
    /// </summary>
    public const string BlackJack_Table_Blackjack_Sound = "BlackJack_Table_Blackjack_Sound";

    /// <summary>
    /// 589_메인게임_효과음_SidebetClick
    /// </summary>  
    public const string BlackJack_Table_Side_Bet_Coin_Sound = "BlackJack_Table_Side_Bet_Coin_Sound";

    /// <summary>
    /// 590_메인게임_효과음_승리후게임결과(코인당첨)
    /// </summary>
    public const string BlackJack_Table_Win_Get_Coin_Sound = "BlackJack_Table_Win_Get_Coin_Sound";

    /// <summary>
    /// 591_메인게임_효과음_그랜드잭팟사운드
    /// </summary>
    public const string BlackJack_Table_Jackpot_Grand_Effect = "BlackJack_Table_Jackpot_Grand_Effect";

    /// <summary>
    /// 592_메인게임_효과음_메이저잭팟사운드
    /// </summary>
    public const string BlackJack_Table_Jackpot_Major_Effect = "BlackJack_Table_Jackpot_Major_Effect";

    /// <summary>
    /// 593_메인게임_효과음_마이너잭팟사운드
    /// </summary>
    public const string BlackJack_Table_Jackpot_Minor_Effect = "BlackJack_Table_Jackpot_Minor_Effect";

    /// <summary>
    /// 594_메인게임_잭팟클로즈버튼
    /// </summary>
    public const string BlackJack_Table_Jackpot_Close_Button = "BlackJack_Table_Jackpot_Close_Button";

	/// <summary>
	/// 575_메인게임_보이스_딜러카드더하기_21
	/// </summary>
	public const string BlackJack_Voice_1 = "BlackJack_Voice_1";
	/// <summary>
	/// 576_메인게임_보이스_딜러카드더하기_22
	/// </summary>
	public const string BlackJack_Voice_2 = "BlackJack_Voice_2";
	/// <summary>
	/// 577_메인게임_보이스_딜러카드더하기_23
	/// </summary>
	public const string BlackJack_Voice_3 = "BlackJack_Voice_3";
	/// <summary>
	/// 578_메인게임_보이스_딜러카드더하기_24
	/// </summary>
	public const string BlackJack_Voice_4 = "BlackJack_Voice_4";
	/// <summary>
	/// 26_메인게임_보이스_딜러카드더하기_25
	/// </summary>
	public const string BlackJack_Voice_5 = "BlackJack_Voice_5";
	/// <summary>
	/// 27_메인게임_보이스_딜러카드더하기_26
	/// </summary>
	public const string BlackJack_Voice_6 = "BlackJack_Voice_6";
	/// <summary>
	/// 28_메인게임_보이스_딜러카드더하기_27
	/// </summary>
	public const string BlackJack_Voice_7 = "BlackJack_Voice_7";
	/// <summary>
	/// 29_메인게임_보이스_딜러카드더하기_28
	/// </summary>
	public const string BlackJack_Voice_8 = "BlackJack_Voice_8";
	/// <summary>
	/// 595_메인게임_보이스_딜러카드더하기_29
	/// </summary>
	public const string BlackJack_Voice_9 = "BlackJack_Voice_9";
	/// <summary>
	/// 596_메인게임_보이스_딜러카드더하기_30
	/// </summary>
	public const string BlackJack_Voice_10 = "BlackJack_Voice_10";
	/// <summary>
	/// 597_메인게임_보이스_딜러카드더하기_31
	/// </summary>
	public const string BlackJack_Voice_11 = "BlackJack_Voice_11";
	/// <summary>
	/// 598_메인게임_보이스_딜러카드더하기_32
	/// </summary>
	public const string BlackJack_Voice_12 = "BlackJack_Voice_12";
	/// <summary>
	/// 599_메인게임_보이스_딜러카드더하기_33
	/// </summary>
	public const string BlackJack_Voice_13 = "BlackJack_Voice_13";
	/// <summary>
	/// 600_메인게임_보이스_딜러카드더하기_34
	/// </summary>
	public const string BlackJack_Voice_14 = "BlackJack_Voice_14";
	/// <summary>
	/// 601_메인게임_보이스_딜러카드더하기_35
	/// </summary>
	public const string BlackJack_Voice_15 = "BlackJack_Voice_15";
	/// <summary>
	/// 602_메인게임_보이스_딜러카드더하기_36
	/// </summary>
	public const string BlackJack_Voice_16 = "BlackJack_Voice_16";
	/// <summary>
	/// 603_메인게임_보이스_딜러카드더하기_37
	/// </summary>
	public const string BlackJack_Voice_17 = "BlackJack_Voice_17";
	/// <summary>
	/// 604_메인게임_보이스_딜러카드더하기_38
	/// </summary>
	public const string BlackJack_Voice_18 = "BlackJack_Voice_18";
	/// <summary>
	/// 605_메인게임_보이스_딜러카드더하기_39
	/// </summary>
	public const string BlackJack_Voice_19 = "BlackJack_Voice_19";
	/// <summary>
	/// 606_메인게임_보이스_딜러카드더하기_40
	/// </summary>
	public const string BlackJack_Voice_20 = "BlackJack_Voice_20";
	/// <summary>
	/// 607_메인게임_보이스_딜러카드더하기_41
	/// </summary>
	public const string BlackJack_Voice_21 = "BlackJack_Voice_21";

    /// <summary>
    /// 573_메인게임_보이스_버스트
    /// </summary>
    public const string BlackJack_Voice_Bust = "BlackJack_Voice_Bust";

    /// <summary>
    /// 15_메인게임_보이스_플레이스유얼벳츠
    /// </summary>
    public const string BlackJack_Voice_Place_Your_Bets_Please = "BlackJack_Voice_Place_Your_Bets_Please";

    /// <summary>
    /// 16_메인게임_보이스_노모어벳츠
    /// </summary>
    public const string BlackJack_Voice_No_More_Bets_Please = "BlackJack_Voice_No_More_Bets_Please";

    /// <summary>
    /// 17_메인게임_보이스_블랙잭
    /// </summary>
    public const string BlackJack_Voice_BlackJack = "BlackJack_Voice_BlackJack";

    /// <summary>
    /// 18_메인게임_보이스_더블
    /// </summary>
    public const string BlackJack_Voice_Double = "BlackJack_Voice_Double";

    /// <summary>
    /// 19_메인게임_보이스_스플릿
    /// </summary>
    public const string BlackJack_Voice_Split = "BlackJack_Voice_Split";

    /// <summary>
    /// 20_메인게임_보이스_페어
    /// </summary>
    public const string BlackJack_Voice_Pair = "BlackJack_Voice_Pair";

    /// <summary>
    /// Maps clip names to audio sources, but nothing in this class fills or reads it.
    /// </summary>
    private Dictionary<string, AudioSource> audioDic = new Dictionary<string, AudioSource>();
	/// <summary>
	/// Overridden as empty, so the base singleton Awake does not run for this component.
	/// </summary>
	protected override void Awake() {}
}
