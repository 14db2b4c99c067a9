/*
 * Keeps the state of a five-seat baccarat table and drives the seat views from it: one UserData
 * record per seat (keys 0 to 4), plus a seat UI view and a chip view looked up by the same seat
 * index. Table events arrive as calls such as EnterUser, LeaveUser, Bet and Payout; each updates
 * the seat record first and then the matching views. The local user's seat also feeds the shared
 * total and per-spot bet views and GameInfoManager's balance. Bets raise each seat's per-spot
 * amounts and track which seat holds the largest Player and Banker bet, while WinAnimation,
 * NaturalWinner and RoyalWinner read the round's payout data to animate wins and losses, and
 * Payout copies the new balances and clears the round's bets. Awake must run before any other
 * method, because it builds every dictionary the others index.
 */
using Baccarat;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserModel : MonoBehaviour
{
    /// <summary>
    /// Seat records keyed 0 to 4, created empty in Awake. EnterUser replaces a seat's record with a
    /// new object, while leaving a seat keeps the record and resets only isEmpty and userid, so
    /// fields not reset by UserData.ClearChip stay on it until someone enters there.
    /// </summary>
    private Dictionary<int, UserData> userDataDic = new Dictionary<int, UserData>();
    /// <summary>
    /// Seat views keyed by each view's own sitIndex as set in the scene; nearly every method
    /// indexes this with a record's sitIndex, so the scene needs one view for each seat 0 to 4 or
    /// the lookups throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, UserUIView> userUIViewDic = new Dictionary<int, UserUIView>();
    /// <summary>
    /// Chip views keyed the same way, but found under chipViewRoot rather than under this object.
    /// </summary>
    private Dictionary<int, UserChipView> userChipViewDic = new Dictionary<int, UserChipView>();

    /// <summary>
    /// Must be assigned before Awake runs; Awake reads both the chip views and the bet views from
    /// beneath it.
    /// </summary>
    public GameObject chipViewRoot;

    /// <summary>
    /// Counts down in Update while positive; GetBettingTime reports it.
    /// </summary>
    private float bettingTime = 0;

    /// <summary>
    /// Largest Player and Banker amount on one seat this round and the seat holding each, with -1
    /// meaning no seat. Bet compares against these to move the marker, and ClearChip, LeaveUser and
    /// Payout reset or recompute them.
    /// </summary>
    private double playerMaxBet = 0;
    private double bankerMaxBet = 0;
    private int playerMaxBetUserIndex = -1;
    private int bankerMaxBetUserIndex = -1;
    /// <summary>
    /// Sum of every seat's bets this round: Bet adds to it, ClearChip rebuilds it from the seat
    /// records, and Payout sets it to zero.
    /// </summary>
    private double totalBet = 0;

    /// <summary>
    /// Shows only the local user's running total; bets from other seats never update it.
    /// </summary>
    public TotalBetView totalBetView;
    /// <summary>
    /// The local user's per-spot bet displays, keyed by Location and hidden in Awake. Bet indexes
    /// this with the bet's Location, so every Location a bet can carry needs a BetView under
    /// chipViewRoot.
    /// </summary>
    public Dictionary<Location, BetView> betViewDic = new Dictionary<Location, BetView>();

    /// <summary>
    /// Holder records used by the parameterless SetPipingUser, which keeps them between calls and
    /// compares new bets against them. They are separate from the max-bet fields above, which Bet
    /// and SetPipingUser(hand, sitIndex) maintain; Payout resets both sets.
    /// </summary>
    private NextMarkUserInfo playerPipingUserInfo = new NextMarkUserInfo();
    private NextMarkUserInfo bankerPipingUserInfo = new NextMarkUserInfo();

    private void Awake()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so each seat index may appear
        // on only one seat view, and below on only one chip view.
        UserUIView[] userUIViews = GetComponentsInChildren<UserUIView>();
        foreach (UserUIView userUIView in userUIViews)
        {
            userUIViewDic.Add(userUIView.sitIndex, userUIView);
        }

        UserChipView[] userChipViews = chipViewRoot.GetComponentsInChildren<UserChipView>();
        foreach (UserChipView userChipView in userChipViews)
        {
            userChipViewDic.Add(userChipView.sitIndex, userChipView);
        }

        // Each Location may have only one BetView; all of them start hidden here.
        BetView[] BetViews = chipViewRoot.GetComponentsInChildren<BetView>();
        foreach (BetView BetView in BetViews)
        {
            betViewDic.Add(BetView.location, BetView);
            BetView.gameObject.SetActive(false);
        }


        // Seeds the five seat records. ResetPassUser and isAllUserPass count on these keys running
        // 0 to Count-1 with no gaps, and the view keys must agree with them.
        for (int i = 0; i < 5; i++)
        {
            UserData userData = new UserData();
            userData.sitIndex = i;
            userData.isEmpty = true;
            userDataDic.Add(i, userData);
        }
    }


    /// <summary>
    /// Scans the sitIndex stored in each record rather than using a key lookup; an unknown seat
    /// gives string.Empty, and a seat a user has left also holds string.Empty.
    /// </summary>
    public string GetUserID(int sitIndex)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.sitIndex == sitIndex)
                return userData.userid;
        }

        return string.Empty;
    }

    /// <summary>
    /// A null userid clears every seat; otherwise only the seat or seats holding that id.
    /// Afterwards the max-bet fields and totalBet are rebuilt from all seats, not only the cleared
    /// ones, so the marker can pass to whoever still has the largest bet.
    /// </summary>
    public void ClearChip(string userid = null)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userid != null && userData.userid != userid)
                continue;

            userData.ClearChip();
            userUIViewDic[userData.sitIndex].ClearChip(userData);
            userChipViewDic[userData.sitIndex].ClearChip(userData);

            // The local total and the per-spot bet views belong only to the local user. They are
            // reset only when the local user's seat is cleared.
            if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
            {
                totalBetView.ClearChip();
                foreach (BetView betView in betViewDic.Values)
                {
                    betView.ClearChip();
                }
            }
        }

        // Rebuilt from scratch. The comparisons are strictly greater, so the earliest seat in
        // iteration order wins a tie, and a side with no positive bet keeps index -1. Example:
        // Player bets of 0, 300, 300 and 200 give playerMaxBet 300 at the first of the two 300
        // seats.
        playerMaxBet = 0;
        bankerMaxBet = 0;
        playerMaxBetUserIndex = -1;
        bankerMaxBetUserIndex = -1;
        totalBet = 0;

        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.player > playerMaxBet)
            {
                playerMaxBet = userData.player;
                playerMaxBetUserIndex = userData.sitIndex;
            }
            if (userData.banker > bankerMaxBet)
            {
                bankerMaxBet = userData.banker;
                bankerMaxBetUserIndex = userData.sitIndex;
            }

            totalBet += userData.totalBet;
        }

        // When no seat has a positive bet on a side, SetPipingUser is not called for it, so that
        // side's markers stay as they were.
        if (playerMaxBetUserIndex != -1)
            SetPipingUser(HandType.Player, playerMaxBetUserIndex);

        if (bankerMaxBetUserIndex != -1)
            SetPipingUser(HandType.Banker, bankerMaxBetUserIndex);
    }

    // 3점 이하일때 플레이어 패배시 애니메이션
    public void LoseAnimation()
    {

    }

    // 3점 이하일때 플레이어 승리시 애니메이션
    public void WinAnimation()
    {
        // Seats with no payout entry for their id are skipped. Player, Banker and Tie form one
        // else-if chain checked in that order, so at most one of them animates per seat. Jackpot
        // and the two pair spots are checked separately and can each add an animation. Unlike
        // RoyalWinner, losing spots are neither cleared nor animated here.
        foreach (UserData userData in userDataDic.Values)
        {
            PayOutData payOutData = GameInfoManager.Instance.GameResultInfo.GetPayoutData(userData.userid);
            if (payOutData == null)
                continue;

            if (payOutData.getPlay > 0)
            {
                userUIViewDic[userData.sitIndex].Winner(HandType.Player);
                userChipViewDic[userData.sitIndex].NaturalWinner(Location.Player, payOutData.getPlay);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else if (payOutData.getBanker > 0)
            {
                userUIViewDic[userData.sitIndex].Winner(HandType.Banker);
                userChipViewDic[userData.sitIndex].NaturalWinner(Location.Banker, payOutData.getBanker);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }

            else if (payOutData.getTie > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.Tie, payOutData.getTie);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }

            if (payOutData.getJackpot > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.Jackpot, payOutData.getJackpot);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }

            if (payOutData.getPP > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.PlayerPair, payOutData.getPP);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }

            if (payOutData.getBP > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.BankerPair, payOutData.getBP);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }

            // Only the local user sees the amount won. Invoke finds HideWinNumber by its name, so
            // renaming that method would stop the number from hiding two seconds later, without
            // any error at compile time.
            if (payOutData.getTotal > 0 && userData.userid == GameInfoManager.Instance.UserInfo.useruid)
            {
                TableUIController.Instance.winNumber.gameObject.SetActive(true);
                TableUIController.Instance.winNumber.SetNumber(payOutData.getTotal);
                Invoke("HideWinNumber", 2);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from WinAnimation and RoyalWinner.
    /// </summary>
    public void HideWinNumber()
    {
        TableUIController.Instance.winNumber.gameObject.SetActive(false);
    }

    // 내추럴 승/패/무승부 애니메이션
    public void NaturalWinner()
    {
        // Handles only the Player and Banker spots. A seat with neither payout loses both spots,
        // unless the round's result is a tie, in which case both spots get UserWinAnimation
        // instead of Lose. The shared bet views belong to the local user, yet they are cleared
        // whenever any seat reaches either of the last two branches.
        foreach (UserData userData in userDataDic.Values)
        {
            PayOutData payOutData = GameInfoManager.Instance.GameResultInfo.GetPayoutData(userData.userid);
            if (payOutData == null)
                continue;

            if (payOutData.getPlay > 0)
            {
                userUIViewDic[userData.sitIndex].Winner(HandType.Player);
                userChipViewDic[userData.sitIndex].NaturalWinner(Location.Player, payOutData.getPlay);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else if (payOutData.getBanker > 0)
            {
                userUIViewDic[userData.sitIndex].Winner(HandType.Banker);
                userChipViewDic[userData.sitIndex].NaturalWinner(Location.Banker, payOutData.getBanker);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else if (GameInfoManager.Instance.GameResultInfo.win != BetResult.Bet.tie)
            {
                betViewDic[Location.Player].ClearChip();
                betViewDic[Location.Banker].ClearChip();
                userChipViewDic[userData.sitIndex].Lose(Location.Player);
                userChipViewDic[userData.sitIndex].Lose(Location.Banker);
            }
            else
            {
                betViewDic[Location.Player].ClearChip();
                betViewDic[Location.Banker].ClearChip();
                userChipViewDic[userData.sitIndex].UserWinAnimation(Location.Player);
                userChipViewDic[userData.sitIndex].UserWinAnimation(Location.Banker);
            }
        }
    }

    // 특수 베팅 결과 애니메이션 
    public void RoyalWinner()
    {
        // Handles the four side spots independently. For each spot, a positive payout plays
        // RoyalWinner with that amount and lights the local user's win image; otherwise the local
        // bet view for that spot is cleared and the seat's chips there play Lose, whether or not
        // that seat bet on it.
        foreach (UserData userData in userDataDic.Values)
        {
            PayOutData payOutData = GameInfoManager.Instance.GameResultInfo.GetPayoutData(userData.userid);
            if (payOutData == null)
                continue;

            if (payOutData.getTie > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.Tie, payOutData.getTie);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else
            {
                betViewDic[Location.Tie].ClearChip();
                userChipViewDic[userData.sitIndex].Lose(Location.Tie);
            }

            if (payOutData.getJackpot > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.Jackpot, payOutData.getJackpot);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else
            {
                betViewDic[Location.Jackpot].ClearChip();
                userChipViewDic[userData.sitIndex].Lose(Location.Jackpot);
            }

            if (payOutData.getPP > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.PlayerPair, payOutData.getPP);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else
            {
                betViewDic[Location.PlayerPair].ClearChip();
                userChipViewDic[userData.sitIndex].Lose(Location.PlayerPair);
            }

            if (payOutData.getBP > 0)
            {
                userChipViewDic[userData.sitIndex].RoyalWinner(Location.BankerPair, payOutData.getBP);

                if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
                    TableUIController.Instance.myWinImage.SetActive(true);
            }
            else
            {
                betViewDic[Location.BankerPair].ClearChip();
                userChipViewDic[userData.sitIndex].Lose(Location.BankerPair);
            }

            // The local user gets the same two-second win-number display as in WinAnimation.
            if (payOutData.getTotal > 0 && userData.userid == GameInfoManager.Instance.UserInfo.useruid)
            {
                TableUIController.Instance.winNumber.gameObject.SetActive(true);
                TableUIController.Instance.winNumber.SetNumber(payOutData.getTotal);
                Invoke("HideWinNumber", 2);
            }
        }
    }

    // 베팅 지급
    public void Payout()
    {
        // Both tracking systems are reset here, but the markers on the seat views are left
        // untouched.
        playerMaxBet = 0;
        bankerMaxBet = 0;
        playerMaxBetUserIndex = -1;
        bankerMaxBetUserIndex = -1;
        playerPipingUserInfo.Clear();
        bankerPipingUserInfo.Clear();

        // Runs for every seat record, occupied or not. UserData.ClearChip runs before the results
        // are read, so the record passed to the seat view below has already been cleared.
        foreach (UserData userData in userDataDic.Values)
        {
            userData.ClearChip();

            PayOutData payOutData = GameInfoManager.Instance.GameResultInfo.GetPayoutData(userData.userid);
            LevelUpData levelUpData = GameInfoManager.Instance.GameResultInfo.GetLevelUpData(userData.userid);
            Betinfo bettingInfo = GameInfoManager.Instance.GameResultInfo.GetBettingData(userData.userid);

            // The balance comes from the result's totalMoney rather than being worked out from the
            // bets, so whatever Bet deducted locally is overwritten. Without a payout entry, the
            // seat's money stays as Bet left it.
            if (payOutData != null)
            {
                userData.money = payOutData.totalMoney;
                userData.winning_count = payOutData.winning_count;
                userData.winning_money = payOutData.winning_money;
                userData.winning_reward = payOutData.winning_reward;

                BriredorDebug.Log("7878978997977897789789798789798userData id : " + userData.userid + "userData beforeBoney : " + userData.realMoney + "userData NowMoney : " + userData.money);
                // The win animation plays when the seat won something this round.
                if (payOutData.getTotal > 0)
                {
                    userChipViewDic[userData.sitIndex].UserWinAnimation();
                }

                // The seat view's payout display also needs the round's betting entry; without one
                // it is skipped, even though money was updated.
                if (bettingInfo != null)
                {
                    userUIViewDic[userData.sitIndex].Payout(userData, bettingInfo);
                }
            }

            // Only the local user's balance is copied to GameInfoManager, and only that user's
            // record gets the new Level and the level-up popup; for other seats, just the level
            // label changes.
            if (userData.userid == GameInfoManager.Instance.UserInfo.useruid)
            {
                GameInfoManager.Instance.UserInfo.balance = userData.money;

                if (levelUpData != null)
                {
                    userData.Level = levelUpData.new_level;

                    userUIViewDic[userData.sitIndex].SetUserLevel(levelUpData.new_level);

                    TablePopupUIController.Instance.ShowLevelUp(levelUpData.new_level);
                }
            }
            else
            {
                if (levelUpData != null)
                    userUIViewDic[userData.sitIndex].SetUserLevel(levelUpData.new_level);
            }

            // realMoney is brought level with money on every seat, so the two agree between rounds
            // until money changes again.
            userData.realMoney = userData.money;

        }

        // The shared total and per-spot views belong to the local user, so they are cleared once,
        // after the loop.
        totalBet = 0;

        totalBetView.ClearChip();
        foreach (BetView betView in betViewDic.Values)
        {
            betView.ClearChip();
        }

    }

    /// <summary>
    /// Adds a fixed 100000 to seat 0's money and redraws it; realMoney and GameInfoManager's
    /// balance are not changed.
    /// </summary>
    public void TestAddMoney()
    {
        userDataDic[0].money += 100000;
        userUIViewDic[0].SetUserMoney(userDataDic[0].money);
    }

    // 유저 입장
    public void EnterUser(PririlinUserInfo enterUser)
    {
        BriredorDebug.Log("enterUser.Winning_Count = " + enterUser.winning_count);
        // A user already seated under this id is ignored, so a repeated entry event does not take
        // a second seat.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == enterUser.useruid)
                return;
        }

        // The new record starts with both money and realMoney set to the entry balance.
        UserData user = new UserData();
        user.userid = enterUser.useruid;
        user.Level = enterUser.level;
        user.name = enterUser.name;
        user.realMoney = enterUser.balance;
        user.money = enterUser.balance;
        user.userExp = enterUser.exp;
        user.profile_img_url = enterUser.profile_img_url;
        user.winning_count = enterUser.winning_count;
        user.winning_money = enterUser.winning_money;
        user.winning_reward = enterUser.winning_reward;
        BriredorDebug.Log("userData.Winning_Count = " + user.winning_count);
        BriredorDebug.Log("UserData.sitIndex = " + user.sitIndex);
        // Taken only while seat 0 is free yet still holds the local user's id.
        if (userDataDic[0].isEmpty
            && userDataDic[0].userid == GameInfoManager.Instance.UserInfo.useruid)
        {
            foreach (UserData userData in userDataDic.Values)
            {
                if (userData.isEmpty)
                {
                    userDataDic[user.sitIndex] = user;
                    userDataDic[user.sitIndex].isEmpty = false;
                    userUIViewDic[user.sitIndex].EnterUser(user);
                    break;
                }
            }
        }
        else
        {
            // Otherwise seat 0 is kept for the local user, who takes it whenever it is free; the
            // profile image is then fetched for it.
            if (userDataDic[0].isEmpty
                && user.userid == GameInfoManager.Instance.UserInfo.useruid)
            {
                user.sitIndex = 0;
                userDataDic[0] = user;
                userDataDic[0].isEmpty = false;
                userUIViewDic[0].EnterUser(user);
                // The image arrives later through a callback that looks the view up by info.Index
                // rather than by user id, so the seat's occupant is not checked again when the
                // image lands.
                FBProfileDownLoader.Instance.GetFBProfile((info) =>
                {
                    userUIViewDic[info.Index].SetUserProfileImage(info.FBProfileTexture);
                }, user.profile_img_url, user.sitIndex);
                return;
            }

            // Other users take the first empty seat other than 0, in iteration order. Example:
            // with seats 1 and 3 empty, a new user gets seat 1; seat 0 goes to another user only
            // when it is the last free seat.
            foreach (UserData userData in userDataDic.Values)
            {
                if (userData.isEmpty && userData.sitIndex != 0)
                {
                    user.sitIndex = userData.sitIndex;
                    userDataDic[userData.sitIndex] = user;
                    userDataDic[userData.sitIndex].isEmpty = false;
                    userUIViewDic[userData.sitIndex].EnterUser(user);
                    FBProfileDownLoader.Instance.GetFBProfile((info) =>
                    {
                        userUIViewDic[info.Index].SetUserProfileImage(info.FBProfileTexture);
                    }, user.profile_img_url, user.sitIndex);
                    return;
                }
            }

            // Falls back to seat 0. If every seat is taken, the user is not seated and nothing
            // reports it.
            if (userDataDic[0].isEmpty)
            {
                user.sitIndex = 0;
                userDataDic[0] = user;
                userDataDic[0].isEmpty = false;
                userUIViewDic[0].EnterUser(user);
                FBProfileDownLoader.Instance.GetFBProfile((info) =>
                {
                    userUIViewDic[info.Index].SetUserProfileImage(info.FBProfileTexture);
                }, user.profile_img_url, user.sitIndex);
            }
        }
    }

    // 유저 일괄 퇴장  
    public void LeaveAllUser()
    {
        // Empties every seat but leaves the max-bet fields, the holder records and totalBet as
        // they were; ClearChip or Payout resets those.
        foreach (UserData userData in userDataDic.Values)
        {
            userData.ClearChip();
            userUIViewDic[userData.sitIndex].ClearChip(userData);
            userChipViewDic[userData.sitIndex].ClearChip(userData);

            userUIViewDic[userData.sitIndex].LeaveUser();
            userDataDic[userData.sitIndex].isEmpty = true;
            userDataDic[userData.sitIndex].userid = string.Empty;
        }
    }

    // 유저 퇴장
    public void LeaveUser(TableUserInfo userInfo)
    {
        // Stays -1 until the id is found. An id that is not seated leaves it at -1, and the method
        // returns without touching any seat.
        int sitIndex = -1;

        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userInfo.userid)
            {
                sitIndex = userData.sitIndex;

                userData.ClearChip();
                userUIViewDic[userData.sitIndex].ClearChip(userData);
                userChipViewDic[userData.sitIndex].ClearChip(userData);

                // The leaving seat's holder record is cleared before SetPipingUser searches again,
                // so the marker can pass to another seat; the top bets are then those left.
                if (playerPipingUserInfo.sitIndex == sitIndex)
                    playerPipingUserInfo.Clear();

                if (bankerPipingUserInfo.sitIndex == sitIndex)
                    bankerPipingUserInfo.Clear();

                // At this point the leaving seat still holds its id and isEmpty is false; only
                // UserData.ClearChip has run on it.
                SetPipingUser();
                // Enumerable.Max runs over the five records, which are never empty, so it does not
                // throw. The max-bet index fields are not recomputed here.
                playerMaxBet = System.Linq.Enumerable.Max(userDataDic.Values, u => u.player);
                bankerMaxBet = System.Linq.Enumerable.Max(userDataDic.Values, u => u.banker);
                break;
            }
        }

        if (sitIndex == -1)
            return;
        
        // The seat record stays in the dictionary; only its flag and id are reset, and the view is
        // told the user left.
        userUIViewDic[sitIndex].LeaveUser();
        userDataDic[sitIndex].isEmpty = true;
        userDataDic[sitIndex].userid = string.Empty;
    }

    /// <summary>
    /// Rescans all seats against the holder records, which are not reset first. A seat takes a side
    /// only with a strictly larger bet than the holder's, or with an equal bet and more money by
    /// UserController.GetUserMoney. While a record's sitIndex is negative, equal bets are not
    /// considered.
    /// </summary>
    public void SetPipingUser()
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.player > playerPipingUserInfo.betMoney)
            {
                playerPipingUserInfo.betMoney = userData.player;
                playerPipingUserInfo.userid = userData.userid;
                playerPipingUserInfo.sitIndex = userData.sitIndex;
            }
            else if (userData.player == playerPipingUserInfo.betMoney && playerPipingUserInfo.sitIndex >= 0)
            {
                if (UserController.Instance.GetUserMoney(userData.sitIndex) > UserController.Instance.GetUserMoney(playerPipingUserInfo.sitIndex))
                {
                    playerPipingUserInfo.betMoney = userData.player;
                    playerPipingUserInfo.userid = userData.userid;
                    playerPipingUserInfo.sitIndex = userData.sitIndex;
                    GameInfoManager.Instance.GameResultInfo.player_pip_user = playerPipingUserInfo.userid;
                }
            }

            if (userData.banker > bankerPipingUserInfo.betMoney)
            {
                bankerPipingUserInfo.betMoney = userData.banker;
                bankerPipingUserInfo.userid = userData.userid;
                bankerPipingUserInfo.sitIndex = userData.sitIndex;
            }
            else if (userData.banker == bankerPipingUserInfo.betMoney && bankerPipingUserInfo.sitIndex >= 0)
            {
                if (UserController.Instance.GetUserMoney(userData.sitIndex) > UserController.Instance.GetUserMoney(bankerPipingUserInfo.sitIndex))
                {
                    bankerPipingUserInfo.betMoney = userData.banker;
                    bankerPipingUserInfo.userid = userData.userid;
                    bankerPipingUserInfo.sitIndex = userData.sitIndex;
                    GameInfoManager.Instance.GameResultInfo.banker_pip_user = bankerPipingUserInfo.userid;
                }
            }
        }

        // The result goes both to the seat markers, through UserController, and to GameResultInfo,
        // which GetMaxBetUserSitIndex reads later; a record with sitIndex -1 clears both.
        if (playerPipingUserInfo.sitIndex != -1)
        {
            UserController.Instance.SetPipingUser(HandType.Player, playerPipingUserInfo);
            GameInfoManager.Instance.GameResultInfo.player_pip_user = playerPipingUserInfo.userid;
        }
        else
        {
            UserController.Instance.ClearPipingUser(HandType.Player);
            GameInfoManager.Instance.GameResultInfo.player_pip_user = string.Empty;
        }

        if (bankerPipingUserInfo.sitIndex != -1)
        {
            UserController.Instance.SetPipingUser(HandType.Banker, bankerPipingUserInfo);
            GameInfoManager.Instance.GameResultInfo.banker_pip_user = bankerPipingUserInfo.userid;
        }
        else
        {
            UserController.Instance.ClearPipingUser(HandType.Banker);
            GameInfoManager.Instance.GameResultInfo.banker_pip_user = string.Empty;

        }

        // A holder whose bet is below GlobalVariables.CurMinBet is hidden and unpublished, but the
        // record is kept and still sets the bar for the next rescan. Example: with CurMinBet 1000
        // and a top Player bet of 500, the record names that seat while player_pip_user ends up
        // empty.
        if (playerPipingUserInfo.betMoney < GlobalVariables.CurMinBet)
        {
            UserController.Instance.ClearPipingUser(HandType.Player);
            GameInfoManager.Instance.GameResultInfo.player_pip_user = string.Empty;

        }

        if (bankerPipingUserInfo.betMoney < GlobalVariables.CurMinBet)
        {
            UserController.Instance.ClearPipingUser(HandType.Banker);
            GameInfoManager.Instance.GameResultInfo.banker_pip_user = string.Empty;
        }

    }

    /// <summary>
    /// Turns off one side's marker on every seat view; the max-bet fields and holder records are
    /// not changed.
    /// </summary>
    public void ClearPipingUser(HandType hand)
    {
        foreach (UserUIView userUI in userUIViewDic.Values)
        {
            userUI.SetPipingUser(hand, false);
        }
    }

    // 유저 베팅
    public void Bet(BetUser betInfo)
    {
        // Finds the seat by id. An unknown id, or a bet larger than the seat's money, is dropped
        // without notice; the overload below checks the money again.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == betInfo.userid)
            {
                // 소지금 있으면 베팅 
                if (userData.money >= betInfo.betMoney)
                {
                    Bet(userData.sitIndex, betInfo);
                }
                break;
            }
        }
    }

    // 베팅
    public void Bet(int sitIndex, BetUser betInfo)
    {
        // 소지금 없으면 베팅 취소
        if (userDataDic[sitIndex].money < betInfo.betMoney)
            return;


        // Money is deducted as soon as the bet is placed; Payout later replaces it with the
        // result's totalMoney.
        userDataDic[sitIndex].money -= betInfo.betMoney;
        userDataDic[sitIndex].totalBet += betInfo.betMoney;


        if (betInfo.userid == GameInfoManager.Instance.UserInfo.useruid)
        {
            totalBetView.Bet(userDataDic[sitIndex].totalBet);
        }

        // totalBet counts the bets of every seat, while the total view above shows only the local
        // user's.
        totalBet += betInfo.betMoney;

        // naturalBet collects the Player and Banker amounts together, kept apart from the side
        // spots.
        if (betInfo.betType == Location.Player || betInfo.betType == Location.Banker)
            userDataDic[sitIndex].naturalBet += betInfo.betMoney;

        // A Location outside these six still changes money and the totals, but no per-spot amount.
        if (betInfo.betType == Location.Player)
        {
            userDataDic[sitIndex].player += betInfo.betMoney;
        }

        else if (betInfo.betType == Location.Banker)
        {
            userDataDic[sitIndex].banker += betInfo.betMoney;
        }

        else if (betInfo.betType == Location.Tie)
        {
            userDataDic[sitIndex].tie += betInfo.betMoney;
        }

        else if (betInfo.betType == Location.PlayerPair)
        {
            userDataDic[sitIndex].pp += betInfo.betMoney; 
        }

        else if (betInfo.betType == Location.BankerPair)
        {
            userDataDic[sitIndex].bp += betInfo.betMoney;
        }

        else if (betInfo.betType == Location.Jackpot)
        {
            userDataDic[sitIndex].jackpot += betInfo.betMoney;
        }

        // Moves the marker only when this seat now strictly exceeds the current max, so an equal
        // bet never takes it. Player is checked first, and Banker only when Player did not move.
        // Example: seat 1 holds Player 2000; seat 3 bets 1000 and then 1500 more, reaching 2500,
        // so seat 3 gets the marker and playerMaxBet becomes 2500. This path ignores CurMinBet and
        // updates neither the holder records nor GameResultInfo.
        if (userDataDic[sitIndex].player > playerMaxBet)
        {
            SetPipingUser(HandType.Player, sitIndex);
        }
        else if (userDataDic[sitIndex].banker > bankerMaxBet)
        {
            SetPipingUser(HandType.Banker, sitIndex);
        }

        userUIViewDic[sitIndex].SetUserMoney(userDataDic[sitIndex].money);

        // Chips are drawn for every seat, but the per-spot BetView only for the local user; that
        // lookup throws KeyNotFoundException if no BetView has the bet's Location.
        userChipViewDic[sitIndex].Bet(betInfo);

        if (betInfo.userid == GameInfoManager.Instance.UserInfo.useruid)
            betViewDic[betInfo.betType].Bet(userDataDic[sitIndex]);
    }

    /// <summary>
    /// Lights the seat named in the record and turns off the others for one side; it changes
    /// neither the max-bet fields nor the record.
    /// </summary>
    public void SetPipingUser(HandType hand, NextMarkUserInfo userInfo)
    {
        foreach (UserUIView userUI in userUIViewDic.Values)
        {
            if (userUI.sitIndex == userInfo.sitIndex)
                userUI.SetPipingUser(hand, true);
            else
                userUI.SetPipingUser(hand, false);
        }
    }

    /// <summary>
    /// Takes this seat's current amount as the side's max and moves the marker to the seat. The
    /// seat key must exist, and a HandType other than Player or Banker does nothing.
    /// </summary>
    public void SetPipingUser(HandType hand, int sitIndex)
    {
        if (hand == HandType.Player)
        {
            playerMaxBet = userDataDic[sitIndex].player;
            playerMaxBetUserIndex = sitIndex;

            foreach (UserUIView userUI in userUIViewDic.Values)
            {
                if (userUI.sitIndex == sitIndex)
                    userUI.SetPipingUser(hand, true);
                else
                    userUI.SetPipingUser(hand, false);
            }
        }
        else if (hand == HandType.Banker)
        {
            bankerMaxBet = userDataDic[sitIndex].banker;
            bankerMaxBetUserIndex = sitIndex;

            foreach (UserUIView userUI in userUIViewDic.Values)
            {
                if (userUI.sitIndex == sitIndex)
                    userUI.SetPipingUser(hand, true);
                else
                    userUI.SetPipingUser(hand, false);
            }
        }

    }

    public void SetPipingUser(HandType hand, string userid)
    {
        // GetSitIndex returns -1 for an id that is not seated, and userDataDic has no key -1, so
        // such an id makes the indexer throw KeyNotFoundException.
        SetPipingUser(hand, GetSitIndex(userid));
    }

    /// <summary>
    /// Every record is compared, empty seats included; an empty seat's id is string.Empty after a
    /// departure, so an empty-string argument can match such a seat.
    /// </summary>
    public int GetSitIndex(string userid)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userid == userData.userid)
                return userData.sitIndex;
        }

        return -1;
    }

    /// <summary>
    /// bettingTime only decreases while above zero, and the last frame can take it slightly below:
    /// 0.01 left with a deltaTime of 0.016 gives -0.006, which GetBettingTime returns as it is.
    /// </summary>
    private void Update()
    {
        if (bettingTime > 0)
            bettingTime -= Time.deltaTime;
    }

    public float GetBettingTime()
    {
        return bettingTime;
    }

    /// <summary>
    /// Starts a round with ClearChip(null), which clears every seat and rebuilds the max-bet
    /// fields, then hides the local win image.
    /// </summary>
    public void BettingStartAnimation()
    {
        ClearChip();
        TableUIController.Instance.myWinImage.SetActive(false);
    }

    /// <summary>
    /// Looks only at the seat holding the local user's id; a Location without its own check returns
    /// false.
    /// </summary>
    public bool IsMyBetting(Location location)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid != GameInfoManager.Instance.UserInfo.useruid)
                continue;

            if (location == Location.Player && userData.player > 0)
                return true;

            if (location == Location.Banker && userData.banker > 0)
                return true;

            if (location == Location.PlayerPair && userData.pp > 0)
                return true;

            if (location == Location.BankerPair && userData.bp > 0)
                return true;

            if (location == Location.Jackpot && userData.jackpot > 0)
                return true;

            if (location == Location.Tie && userData.tie > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when any seat, occupied or not, has a positive amount on that spot.
    /// </summary>
    public bool IsBetting(Location location)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (location == Location.Player && userData.player > 0)
                return true;

            if (location == Location.Banker && userData.banker > 0)
                return true;

            if (location == Location.PlayerPair && userData.pp > 0)
                return true;

            if (location == Location.BankerPair && userData.bp > 0)
                return true;

            if (location == Location.Jackpot && userData.jackpot > 0)
                return true;

            if (location == Location.Tie && userData.tie > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the seat's totalBet, so a bet on any spot counts.
    /// </summary>
    public bool IsBetting(string userid)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userid && userData.totalBet > 0)
                return true;
        }

        return false;
    }

    public bool IsBetting()
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.totalBet > 0)
                return true;
        }
        return false;
    }

    // 보여주세요 답변
    public void Deal(string userID)
    {
        // Only a reply for the local user ends betting on the table UI; replies for other users
        // are ignored.
        if (GameInfoManager.Instance.UserInfo.useruid == userID)
        {
            TableUIController.Instance.BettingEnd();
        }
    }

    /// <summary>
    /// Reads the holder ids that SetPipingUser published to GameResultInfo, not the max-bet fields.
    /// It returns 0 when no seat matches, when the id is empty, or for any other Location, so a
    /// result of 0 cannot be told apart from seat 0.
    /// </summary>
    public int GetMaxBetUserSitIndex(Location location)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (location == Location.Player)
            {
                if (!string.IsNullOrEmpty(GameInfoManager.Instance.GameResultInfo.player_pip_user)
                    && userData.userid == GameInfoManager.Instance.GameResultInfo.player_pip_user)
                {
                    return userData.sitIndex;
                }
            }
            else if (location == Location.Banker)
            {
                if (!string.IsNullOrEmpty(GameInfoManager.Instance.GameResultInfo.banker_pip_user)
                    && userData.userid == GameInfoManager.Instance.GameResultInfo.banker_pip_user)
                {
                    return userData.sitIndex;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns one seat's amount on one spot, or 0 for a Location outside the six spots; the seat
    /// key must exist.
    /// </summary>
    public double GetBettingMoney(int sitIndex, Location location)
    {
        if (location == Location.Player)
            return userDataDic[sitIndex].player;
        else if (location == Location.Banker)
            return userDataDic[sitIndex].banker;
        else if (location == Location.Tie)
            return userDataDic[sitIndex].tie;
        else if (location == Location.PlayerPair)
            return userDataDic[sitIndex].pp;
        else if (location == Location.BankerPair)
            return userDataDic[sitIndex].bp;
        else if (location == Location.Jackpot)
            return userDataDic[sitIndex].jackpot;

        return 0;
    }

    public double GetTotalBettingMoney(int sitIndex)
    {
        return userDataDic[sitIndex].totalBet;
    }

    public double GetUserMoney(int sitIndex)
    {
        return userDataDic[sitIndex].money;
    }

    public int GetUserCount()
    {
        // Occupancy is taken from isEmpty alone, not from the id.
        int count = 0;

        foreach (UserData userData in userDataDic.Values)
        {
            if (!userData.isEmpty)
                count++;
        }
        return count;
    }

    public void PipingStart(string userid)
    {
        // Every seat holding this id is updated, not only the first one.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userid)
                userUIViewDic[userData.sitIndex].PipingStart();
        }
    }

    public void PipingEnd(string userid)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userid)
                userUIViewDic[userData.sitIndex].PipingEnd();
        }
    }

    public void SetRealMoney(string name, double money)
    {
        // The name argument is compared with each seat's userid. A match sets realMoney, and
        // GameInfoManager's balance follows only when that id is the local user's; money is left
        // unchanged.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == name)
                userDataDic[userData.sitIndex].realMoney = money;

            if (userData.userid == name && name == GameInfoManager.Instance.UserInfo.useruid)
                GameInfoManager.Instance.UserInfo.balance = money;
        }
    }

    public string GetCuttingUser()
    {
        // Compares against seat 0's money and returns the first seat in iteration order that has
        // strictly more, not the richest one; if no seat has more, the local user's id is
        // returned. Example: money of 5000, 0, 7000, 9000 and 0 on seats 0 to 4 returns seat 2's
        // id. Empty seats take part with whatever money their record holds.
        double money = userDataDic[0].money;
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.money > money)
                return userData.userid;
        }

        return GameInfoManager.Instance.UserInfo.useruid;
    }


    public void SetPassUser(string userid)
    {
        // Marks every seat holding this id; ResetPassUser clears the marks.
        foreach (UserData data in userDataDic.Values)
        {
            if (data.userid == userid)
                data.isPass = true;
        }
    }

    public void ResetPassUser()
    {
        // Indexes keys 0 to Count-1, which matches the five keys created in Awake.
        for (int i = 0; i < userDataDic.Count; i++)
        {
            userDataDic[i].isPass = false;
        }
    }

    public bool isAllUserPass()
    {

        // Empty seats are skipped, so with no one seated the result is true.
        for (int i = 0; i < userDataDic.Count; i++)
        {
            if (userDataDic[i].isEmpty)
                continue;

            if (!userDataDic[i].isPass)
                return false;
        }

        return true;
    }

    public void BetPass(string userid, float Time)
    {
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userid)
            {
                break;
            }
        }
    }

    public void BetPassEnd(string userid)
    {
        // Any seated id ends betting on the table UI, not only the local user's; an unknown id
        // does nothing.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userid)
            {
                // 배팅끝 
                TableUIController.Instance.BettingEnd();
                
                break;
            }
        }
    }

    /// <summary>
    /// Per-seat flags for one refresh pass. RestoreUserInfo sets them for users the caller reports
    /// as present, and UpdateEnterUser removes occupied seats left unset and then clears every
    /// flag; the array length must match the five seat keys.
    /// </summary>
    bool[] isStayUser = new bool[5];
    public void RestoreUserInfo(PririlinUserInfo userInfo)
    {
        // Matches on userInfo.userid and flags that seat; a user who is not seated is skipped, so
        // this never seats anyone.
        foreach (UserData userData in userDataDic.Values)
        {
            if (userData.userid == userInfo.userid)
            {
                BriredorDebug.Log("Restore user info : " + userInfo.userid);
                isStayUser[userData.sitIndex] = true;
            }
        }
    }

    public void UpdateEnterUser()
    {
        // Call once after RestoreUserInfo has run for every reported user. Example: seats 0, 1 and
        // 3 are occupied and only seats 0 and 3 were flagged, so seat 1 goes through LeaveUser.
        // When the removed seat is the local user's, an exit is also sent through SocketDBManager.
        for (int i = 0; i < isStayUser.Length; i++)
        {
            if (!isStayUser[i] && !userDataDic[i].isEmpty)
            {
                TableUserInfo tableUserInfo = new TableUserInfo();
                tableUserInfo.userid = userDataDic[i].userid;
                tableUserInfo.tablenum = GameInfoManager.Instance.CurTableInfo.table.num.ToString();
                LeaveUser(tableUserInfo);
                if (tableUserInfo.userid == GameInfoManager.Instance.UserInfo.useruid)
                {
                    SocketDBManager.Instance.SendExit();
                }
            }
        }
        // The flags are cleared so the next pass starts fresh; without this, a seat flagged once
        // would be kept on every later pass.
        InitStayUserData();
    }

    void InitStayUserData()
    {
        for (int i = 0; i < isStayUser.Length; i++)
        {
            isStayUser[i] = false;
        }
    }

    public void ShowSmallJackPotView(JackpotType Type, double JackPotMoney, int Sitindex)
    {
        // Forwards to the seat's view; Sitindex must be a seat key.
        userUIViewDic[Sitindex].ShowSmallJackPotView(Type, JackPotMoney);
    }
}
