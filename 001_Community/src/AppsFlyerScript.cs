/*
 * Holds the event names the game reports to the AppsFlyer analytics SDK, and a Unity component
 * that sets up the SDK and forwards events to it. AppsFlyerEventCode is a set of strings grouped
 * by screen or game, and callers pass one as eventName to SendTrackingEvent or
 * SendTrackingRichEvent. AppsFlyerScript.Start sets the key, app id and debug flag, names the
 * callback receivers and then reports the launch. The two static senders call the SDK directly and
 * use no instance state, so nothing in them checks that Start has already run.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Every entry is a public static field, not a const. Its value is read at run time, so an
/// assignment anywhere changes what every later event sends, and no code here checks a name before
/// it reaches the SDK.
/// </summary>
public class AppsFlyerEventCode
{
    /// <summary>
    /// The names up to the login block carry no screen or game prefix, unlike the region groups
    /// that follow.
    /// </summary>
    public static string level = "level";
    public static string exp = "exp";
    public static string coins = "coins";

    public static string class_point = "class_point";
    public static string star_point = "star_point";

    /// <summary>
    /// install and launch are only names here; Start reports the launch through trackAppLaunch and
    /// does not use this string.
    /// </summary>
    public static string install = "install";
    public static string launch = "launch";

    public static string login = "login";//(상속클래스에서) 뒤에 _(geust, facebook)
    /// <summary>
    /// These two hold the login name with the suffix already joined, so a caller can send them as
    /// they are without building the name.
    /// </summary>
    public static string login_guest = "login_geust";
    public static string login_facebook = "login_facebook";
    //여기까지 필수
    #region StarMall
    public static string starmall_button_click = "starmall_button_click\t\t\t\t";
    /// <summary>
    /// Star mall actions come as a base name plus _id and _value names. The click action has only
    /// its _id and _value parts, and starmall_event_click stands alone.
    /// </summary>
    public static string starmall_button_cancel_click = "starmall_button_cancel_click\t\t";
    public static string starmall_event_click = "starmall_event_click\t\t\t\t";
    public static string starmall_reward_click_id = "starmall_reward_click_id\t\t\t";//ID 값을 넣어줌
    public static string starmall_reward_click_value = "starmall_reward_click_value\t\t\t";//값(value)를 넣음

    /// <summary>
    /// Purchase, cancel and wallet cancel each repeat the base, _id and _value shape, so a new star
    /// mall action would follow the same three fields.
    /// </summary>
    public static string starmall_reward_purchase = "starmall_reward_purchase\t\t\t";
    public static string starmall_reward_purchase_id = "starmall_reward_purchase_id\t\t\t";
    public static string starmall_reward_purchase_value = "starmall_reward_purchase_value\t\t";

    public static string starmall_reward_cancel = "starmall_reward_cancel\t\t\t\t";
    public static string starmall_reward_cancel_id = "starmall_reward_cancel_id\t\t\t";
    public static string starmall_reward_cancel_value = "starmall_reward_cancel_value\t\t";

    public static string starmall_wallet_reward_cancel = "starmall_wallet_reward_cancel\t\t";
    public static string starmall_wallet_reward_cancel_id = "starmall_wallet_reward_cancel_id\t";
    public static string starmall_wallet_reward_cancel_value = "starmall_wallet_reward_cancel_value\t";
    #endregion

    #region Adventure/Tutorial
    /// <summary>
    /// In this group the field name and the string are identical, spelling included, so a name seen
    /// in reports can be searched for directly as the field.
    /// </summary>
    public static string tutorial_start = "tutorial_start";
    public static string tutorial_complite = "tutorial_complite";
    public static string tutorial_cancel = "tutorial_cancel";

    public static string tutorial_bonus = "tutorial_bonus";
    #endregion
    #region BUY(Coin Shop)
    /// <summary>
    /// Coin shop names cover button clicks, the dynamic sale path, checkout and purchase. Checkout
    /// carries _id, _currency and _value names beside its base name.
    /// </summary>
    public static string buy_button_click = "buy_button_click";
    public static string buy_button_cancel = "buy_button_cancel";
    public static string buy_dynamic_sale_button_click = "buy_dynamic_sale_button_click";
    public static string buy_dynamic_get_coin_click = "buy_dynamic_get_coin_click";
    public static string buy_dynamic_get_coin_cancel = "buy_dynamic_get_coin_cancel";

    public static string buy_initiate_checkout = "buy_initiate_checkout";
    public static string buy_initiate_checkout_id = "buy_initiate_checkout_id";
    public static string buy_initiate_checkout_currency = "buy_initiate_checkout_currency";
    public static string buy_initiate_checkout_value = "buy_initiate_checkout_value";

    /// <summary>
    /// buy_purchase has no base name in this block, only its _id, _currency, _value and _coins
    /// parts; the cancel block below also has only parts.
    /// </summary>
    public static string buy_purchase_id = "buy_purchase_id";
    public static string buy_purchase_currency = "buy_purchase_currency";
    public static string buy_purchase_value = "buy_purchase_value";
    public static string buy_purchase_coins = "buy_purchase_coins";


    public static string buy_purchase_cancel_id = "buy_purchase_cancel_id";
    public static string buy_purchase_cancel_currency = "buy_purchase_cancel_currency";
    public static string buy_purchase_cancel_value = "buy_purchase_cancel_value";
    #endregion

    #region MainLobby
    /// <summary>
    /// Main lobby names pair a click name with a result name such as collect, continue or coins, so
    /// the attempt and its result are separate strings.
    /// </summary>
    public static string mainlobby_daily_bonus_spin_click = "mainlobby_daily_bonus_spin_click";
    public static string mainlobby_daily_bonus_spin_collect = "mainlobby_daily_bonus_spin_collect";

    public static string mainlobby_daily_bonus_spin_buy_click = "mainlobby_daily_bonus_spin_buy_click";
    public static string mainlobby_daily_bonus_spin_buy_collect = "mainlobby_daily_bonus_spin_buy_collect";

    public static string mainlobby_daily_bonus_stamp_click = "mainlobby_daily_bonus_stamp_click";
    public static string mainlobby_daily_bonus_stamp_continue = "mainlobby_daily_bonus_stamp_continue";
    public static string mainlobby_daily_bonus_stamp_bonus = "mainlobby_daily_bonus_stamp_bonus";

    public static string mainlobby_time_bonus_click = "mainlobby_time_bonus_click";
    public static string mainlobby_time_bonus_coins = "mainlobby_time_bonus_coins";

    public static string mainlobby_lobby_to_slots_click = "mainlobby_lobby_to_slots_click";
    public static string mainlobby_lobby_to_baccarat_click = "mainlobby_lobby_to_baccarat_click";
    public static string mainlobby_lobby_to_blackjack_click = "mainlobby_lobby_to_blackjack_click";

    /// <summary>
    /// The three banner names differ only by slot number 1 to 3. Nothing builds them from an index,
    /// so a fourth banner needs its own field.
    /// </summary>
    public static string mainlobby_event_banner_1_click = "mainlobby_event_banner_1_click";
    public static string mainlobby_event_banner_2_click = "mainlobby_event_banner_2_click";
    public static string mainlobby_event_banner_3_click = "mainlobby_event_banner_3_click";

    public static string mainlobby_class_check_Icon_clink = "mainlobby_class_check_Icon_clink";

    public static string mainlobby_quit_application_click = "mainlobby_quit_application_click";
    #endregion

    #region GameLobbyCoupon
    /// <summary>
    /// The attempt and each outcome have their own name, so a success or a failure can be sent
    /// apart from the use itself.
    /// </summary>
    public static string coupon_use = "coupon_use";
    public static string coupon_use_success = "coupon_use_success";
    public static string coupon_use_fail = "coupon_use_fail";
    #endregion


    #region Social 소셜_메뉴_클릭_이벤트
    /// <summary>
    /// Social menu names cover posting, inviting and the gift flow: collect, confirm all, send and
    /// keep.
    /// </summary>
    public static string social_post_my_profile_click = "social_post_my_profile_click";
    public static string social_Invite_friends = "social_Invite_friends";
    public static string social_collect_gift = "social_collect_gift";
    public static string social_collect_gift_confirm_all = "social_collect_gift_confirm_all";
    public static string social_send_gift_click = "social_send_gift_click";
    public static string social_keep_gift_click = "social_keep_gift_click";
    #endregion

    #region SlotLobby안에서의 이벤트_슬롯_로비_슬롯_이벤트
    /// <summary>
    /// slotlobby_select_stage and select_slot_stage hold different strings, so events sent with one
    /// are not counted under the other.
    /// </summary>
    public static string slotlobby_select_stage = "slotlobby_select_stage";
    public static string select_slot_stage = "select_slot_stage";
    public static string slotlobby_back_to_mainlobby = "slotlobby_back_to_mainlobby";
    #endregion

    #region BaccaratLobby안에서의 이벤트_바카라로비_이벤트
    /// <summary>
    /// Baccarat lobby names follow a room choice step by step (mode, bet table, room number, join),
    /// with quick start and back as alternatives.
    /// </summary>
    public static string baccaratlobby_room_mode_select = "baccaratlobby_room_mode_select";
    public static string baccaratlobby_room_bet_table_select = "baccaratlobby_room_bet_table_select";
    public static string baccaratlobby_room_number = "baccaratlobby_room_number";
    public static string baccaratlobby_quick_start_button = "baccaratlobby_quick_start_button";
    public static string baccaratlobby_back_to_mainlobby_from_baccarat = "baccaratlobby_back_to_mainlobby_from_baccarat";
    public static string baccaratlobby_room_join = "baccaratlobby_room_join";
    #endregion

    #region BlackJackLobby안에서의 이벤트_블랙잭로비_이벤트
    /// <summary>
    /// The blackjack lobby set matches the baccarat one but has no room mode name, and its back
    /// name has no from_ suffix.
    /// </summary>
    public static string blackjacklobby_room_join = "blackjacklobby_room_join";
    public static string blackjacklobby_room_bet_table = "blackjacklobby_room_bet_table";
    public static string blackjacklobby_room_number = "blackjacklobby_room_number";
    public static string blackjacklobby_quick_start_button = "blackjacklobby_quick_start_button";
    public static string blackjacklobby_back_to_mainlobby = "blackjacklobby_back_to_mainlobby";
    #endregion
    
    #region Slot게임 내 이벤트_슬롯
    /// <summary>
    /// In-slot names cover a spin's line, bet, total bet and outcome. Only the names live here; the
    /// values sent with them come from callers.
    /// </summary>
    public static string inslot_spin = "inslot_spin";
    public static string inslot_line = "inslot_line";
    public static string inslot_bet = "inslot_bet";
    public static string inslot_total_bet = "inslot_total_bet";
    public static string inslot_win = "inslot_win";
    public static string inslot_lose = "inslot_lose";
    public static string inslot_spin_button = "inslot_spin_button";
    public static string inslot_auto_spin = "inslot_auto_spin";
    public static string inslot_auto_spin_stop = "inslot_auto_spin_stop";
    //상황별 통계
    public static string inslot_bonus_start = "inslot_bonus_start";
    /// <summary>
    /// Special slot outcomes pair a base name with a _coin or _kind name, for example
    /// inslot_jackpot with inslot_jackpot_coin and inslot_jackpot_kind.
    /// </summary>
    public static string inslot_bonus_start_select = "inslot_bonus_start_select";
    public static string inslot_bonus_win = "inslot_bonus_win";
    public static string inslot_freespin_start = "inslot_freespin_start";
    public static string inslot_freespin_count = "inslot_freespin_count";
    public static string inslot_freespin_win = "inslot_freespin_win";
    public static string inslot_5ofkind = "inslot_5ofkind";
    public static string inslot_superwin = "inslot_superwin";
    public static string inslot_superwin_coin = "inslot_superwin_coin";
    public static string inslot_megawin = "inslot_megawin";
    public static string inslot_megawin_coin = "inslot_megawin_coin";
    public static string inslot_ultimatewin = "inslot_ultimatewin";
    public static string inslot_ultimatewin_coin = "inslot_ultimatewin_coin";
    public static string inslot_jackpot = "inslot_jackpot";
    public static string inslot_jackpot_coin = "inslot_jackpot_coin";
    public static string inslot_jackpot_kind = "inslot_jackpot_kind";
    /// <summary>
    /// This is the name BankruptBonusPopup.OnGetBonus sends, with the reward amount as the value
    /// text.
    /// </summary>
    public static string inslot_bankrupt_bonus = "inslot_bankrupt_bonus";

    public static string inslot_back_to_slot_lobby = "inslot_back_to_slot_lobby";
    public static string inslot_get_slot_starpoint = "inslot_get_slot_starpoint";
    #endregion
    #region Baccarat게임 내 이벤트_바카라
    /// <summary>
    /// Each baccarat bet area has four names (bet, bet amount, win and win amount) for banker,
    /// player, each pair and tie.
    /// </summary>
    public static string inbaccarat_sit_start = "inbaccarat_sit_start";
    public static string inbaccarat_game_start = "inbaccarat_game_start";
    public static string inbaccarat_game_win = "inbaccarat_game_win";

    public static string inbaccarat_bet_total = "inbaccarat_bet_total";

    public static string inbaccarat_bet_banker = "inbaccarat_bet_banker";
    public static string inbaccarat_bet_banker_amount = "inbaccarat_bet_banker_amount";
    public static string inbaccarat_win_banker = "inbaccarat_win_banker";
    public static string inbaccarat_win_banker_amount = "inbaccarat_win_banker_amount";

    public static string inbaccarat_bet_player = "inbaccarat_bet_player";
    public static string inbaccarat_bet_player_amount = "inbaccarat_bet_player_amount";
    public static string inbaccarat_win_player = "inbaccarat_win_player";
    public static string inbaccarat_win_player_amount = "inbaccarat_win_player_amount";

    public static string inbaccarat_bet_banker_pair = "inbaccarat_bet_banker_pair";
    public static string inbaccarat_bet_banker_pair_amount = "inbaccarat_bet_banker_pair_amount";
    public static string inbaccarat_win_banker_pair = "inbaccarat_win_banker_pair";
    public static string inbaccarat_win_banker_pair_amount = "inbaccarat_win_banker_pair_amount";

    public static string inbaccarat_bet_player_pair = "inbaccarat_bet_player_pair";
    public static string inbaccarat_bet_player_pair_amount = "inbaccarat_bet_player_pair_amount";
    public static string inbaccarat_win_player_pair = "inbaccarat_win_player_pair";
    public static string inbaccarat_win_player_pair_amount = "inbaccarat_win_player_pair_amount";

    public static string inbaccarat_bet_tie = "inbaccarat_bet_tie";
    public static string inbaccarat_bet_tie_amount = "inbaccarat_bet_tie_amount";
    public static string inbaccarat_win_tie = "inbaccarat_win_tie";
    public static string inbaccarat_win_tie_amount = "inbaccarat_win_tie_amount";

    public static string inbaccarat_win_before = "inbaccarat_win_before";
    //특별 보상 이벤트
    public static string inbaccarat_bet_jackpot = "inbaccarat_bet_jackpot";
    /// <summary>
    /// The baccarat jackpot set has bet and bet amount names, but it reports a win by kind and
    /// total rather than by a single amount.
    /// </summary>
    public static string inbaccarat_bet_jackpot_amount = "inbaccarat_bet_jackpot_amount";
    public static string inbaccarat_win_jackpot_kind = "inbaccarat_win_jackpot_kind";
    public static string inbaccarat_win_jackpot_total = "inbaccarat_win_jackpot_total";

    public static string inbaccarat_jackpot = "inbaccarat_jackpot";
    public static string inbaccarat_win_continue = "inbaccarat_win_continue";

    public static string inbaccarat_back_to_baccarat_lobby = "inbaccarat_back_to_baccarat_lobby";
    public static string inbaccarat_get_baccarat_starpoint = "inbaccarat_get_baccarat_starpoint";
    #endregion
    #region Blackjack게임 내 이벤트_블랙잭
    /// <summary>
    /// Blackjack outcomes are split by play type: stand, split, double down and insurance. Each has
    /// a win name with an _amount name; all except insurance also have a lose pair.
    /// </summary>
    public static string inblackjack_sit_start = "inblackjack_sit_start";
    public static string inblackjack_standup_start = "inblackjack_standup_start";
    public static string inblackjack_game_start = "inblackjack_game_start";

    public static string inblackjack_bet_amount = "inblackjack_bet_amount";
    public static string inblackjack_bet_coin = "inblackjack_bet_coin";
    public static string inblackjack_rebet_amount = "inblackjack_rebet_amount";
    public static string inblackjack_rebet_coin = "inblackjack_rebet_coin";

    public static string inblackjack_win_player_stand = "inblackjack_win_player_stand";
    public static string inblackjack_win_player_stand_amount = "inblackjack_win_player_stand_amount";
    public static string inblackjack_lose_player_stand = "inblackjack_lose_player_stand";
    public static string inblackjack_lose_player_stand_amount = "inblackjack_lose_player_stand_amount";

    public static string inblackjack_split_start = "inblackjack_split_start";
    public static string inblackjack_win_player_split = "inblackjack_win_player_split";
    public static string inblackjack_win_player_split_amount = "inblackjack_win_player_split_amount";
    public static string inblackjack_lose_player_split = "inblackjack_lose_player_split";
    public static string inblackjack_lose_player_split_amount = "inblackjack_lose_player_split_amount";

    public static string inblackjack_push_start = "inblackjack_push_start";
    public static string inblackjack_push_coin = "inblackjack_push_coin";

    public static string inblackjack_doubledown_start = "inblackjack_doubledown_start";
    public static string inblackjack_win_player_doubledown = "inblackjack_win_player_doubledown";
    public static string inblackjack_win_player_doubledown_amount = "inblackjack_win_player_doubledown_amount";
    public static string inblackjack_lose_player_doubledown = "inblackjack_lose_player_doubledown";
    public static string inblackjack_lose_player_doubledown_amount = "inblackjack_lose_player_doubledown_amount";

    public static string inblackjack_insurance_event = "inblackjack_insurance_event";
    public static string inblackjack_insurance_start_click = "inblackjack_insurance_start_click";
    public static string inblackjack_insurance_yes_click = "inblackjack_insurance_yes_click";
    public static string inblackjack_insurance_no_click = "inblackjack_insurance_no_click";
    public static string inblackjack_win_player_insurance = "inblackjack_win_player_insurance";
    public static string inblackjack_win_player_insurance_amount = "inblackjack_win_player_insurance_amount";

    /// <summary>
    /// The total names sum up a round across play types, each as a name plus an _amount name.
    /// </summary>
    public static string inblackjack_total_win_player = "inblackjack_total_win_player";
    public static string inblackjack_total_win_player_amount = "inblackjack_total_win_player_amount";
    public static string inblackjack_total_lose_player = "inblackjack_total_lose_player";
    public static string inblackjack_total_lose_player_amount = "inblackjack_total_lose_player_amount";

    public static string inblackjack_bet_jackpot = "inblackjack_bet_jackpot";
    public static string inblackjack_bet_jackpot_amount = "inblackjack_bet_jackpot_amount";
    public static string inblackjack_bet_total = "inblackjack_bet_total";
    public static string inblackjack_win_jackpot_kind = "inblackjack_win_jackpot_kind";
    public static string inblackjack_win_jackpot_amount = "inblackjack_win_jackpot_amount";
    public static string inblackjack_win_jackpot_total = "inblackjack_win_jackpot_total";
    public static string inblackjack_win_continue = "inblackjack_win_continue";

    public static string inblackjack_win_kind = "inblackjack_win_kind";
    public static string inblackjack_win_before = "inblackjack_win_before";

    public static string inblackjack_back_to_blackjack_lobby = "inblackjack_back_to_blackjack_lobby";
    public static string inblackjack_get_blackjack_starpoint = "inblackjack_get_blackjack_starpoint";

    /// <summary>
    /// These are separate strings from the inblackjack_total_ names above, so a report built on one
    /// set does not include the other.
    /// </summary>
    public static string inblackjack_win_count = "inblackjack_win_count";
    public static string inblackjack_lose_count = "inblackjack_lose_count";
    public static string inblackjack_game_push = "inblackjack_game_push";
    public static string inblackjack_win_coin = "inblackjack_win_coin";
    public static string inblackjack_lose_coin = "inblackjack_lose_coin";
    #endregion

    #region Share
    /// <summary>
    /// Share names give one string per kind of post, plus share_post_total.
    /// </summary>
    public static string share_post_levelup = "share_post_levelup";
    public static string share_post_ulimatewin = "share_post_ulimatewin";
    public static string share_post_freespin = "share_post_freespin";
    public static string share_post_bonusgame = "share_post_bonusgame";
    public static string share_post_slot_jackpot = "share_post_slot_jackpot";
    public static string share_post_total = "share_post_total";
    #endregion

    /// <summary>
    /// These last names sit outside any region. By prefix, inbaccarat_bet_coin belongs with the
    /// baccarat group and the buy_ names belong with the coin shop group.
    /// </summary>
    public static string inbaccarat_bet_coin = "inbaccarat_bet_coin";

    public static string buy_dynamic_successs = "buy_dynamic_successs";

    public static string buy_static_button_click = "buy_static_button_click";
    public static string buy_static_success = "buy_static_success";
    public static string buy_purchase_cancle = "buy_purchase_cancle";
}

/// <summary>
/// Unity calls Start once, when the component is first enabled in a scene. The static senders below
/// need no instance, so anything sent before Start goes to the SDK before it has been configured
/// here.
/// </summary>
public class AppsFlyerScript : GameObjectSingleton<AppsFlyerScript>
{
    void Start()
    {
        // Key and app id are set first, so the listener, conversion data and launch calls below
        // run against a configured SDK.
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        // Debug mode is switched on in every build that runs this Start.
        AppsFlyer.setIsDebug(true);

        // The strings name, by text, the receiving object and its success and failure methods for
        // in-app billing validation results. Renaming that object or those methods stops the
        // results from reaching them.
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
        // Same pattern for install conversion data: results go to the named object's
        // didReceiveConversionData method or to its error method.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
        // The launch is reported last, after the key and both listeners are in place.
        AppsFlyer.trackAppLaunch();
    }

    /// <summary>
    /// value is optional and always text. For example, BankruptBonusPopup sends reward.ToString(),
    /// so a reward of 500 arrives as "500".
    /// </summary>
    public static void SendTrackingEvent(string eventName, string value = "")
    {
        AppsFlyer.trackEvent(eventName, value);
    }

    /// <summary>
    /// The dictionary is handed to the SDK as it is, so the caller must fill it before this call.
    /// </summary>
    public static void SendTrackingRichEvent(string eventName, Dictionary<string,string> dicEventData)
    {
        AppsFlyer.trackRichEvent(eventName, dicEventData);
    }
}
