/*
 * Gives other code one static entry point to the table's seated-user state by passing calls,
 * unchanged, to a UserModel component on the same GameObject. Awake stores this instance in
 * Instance and fetches the model. Callers must therefore reach Instance only after Awake has run,
 * since before that Instance is null and so is the model. The methods add no logic of their own:
 * results and side effects all come from UserModel.
 */
using Baccarat;
using UnityEngine;

public class UserController : MonoBehaviour {
	/// <summary>
	/// Set in Awake to whichever instance awoke last, so a second UserController would replace the
	/// first and later calls would reach the second one's model.
	/// </summary>
	public static UserController Instance;

	public Transform losePosition;

	public Transform[] userWinMoneyPositions;

	/// <summary>
	/// Looked up on the same GameObject in Awake. If no UserModel is attached, GetComponent yields
	/// null and the forwarding calls below throw.
	/// </summary>
	UserModel model;

    public void Awake() {
        Instance = this;
        model = GetComponent<UserModel>();
    }

	public void ShowSmallJackPotView(JackpotType Type, double JackPotMoney, int Sitindex)
	{
		model.ShowSmallJackPotView(Type, JackPotMoney,Sitindex);
	}

	public string GetUserID(int sitIndex) {
		return model.GetUserID (sitIndex);
	}

	public void ClearChip(string userid)
	{
		model.ClearChip (userid);
	}

	/// <summary>
	/// This overload passes the seat index along. The one below passes only betInfo, so any seat
	/// lookup there is left to UserModel.
	/// </summary>
	public void Bet(int sitIndex, BetUser betInfo) {
		model.Bet (sitIndex, betInfo);
	}

	public void Bet(BetUser betInfo) {
		model.Bet (betInfo);
	}

	public void BettingStartAnimation()
	{
		model.BettingStartAnimation ();
	}

	public void BetPass(string userid,float time)
	{
		model.BetPass (userid,time);
	}
	public void BetPassEnd(string userid)
	{
		model.BetPassEnd (userid);
	}

	public void SetPassUser(string userid)
	{
		model.SetPassUser (userid);
	}

	public bool isAllUserPass()
	{
		return model.isAllUserPass ();
	}

	public void ResetPassUser()
	{
		model.ResetPassUser ();
	}

	public bool IsMyBetting(Baccarat.Location location) {
		return model.IsMyBetting (location);
	}

	public bool IsBetting(Baccarat.Location location) {
		return model.IsBetting (location);
	}
	public bool IsBetting(string userid) {
		return model.IsBetting (userid);
	}
	public bool IsBetting() {
		return model.IsBetting ();
	}

	public void Deal(string userID)
	{
		model.Deal (userID);
	}

	public int GetMaxBetUserSitIndex(Location location) {
		return model.GetMaxBetUserSitIndex (location);
	}

	public double GetBettingMoney(int sitIndex, Location location) {
		return model.GetBettingMoney (sitIndex, location);
	}




	public float GetBettingTime()
	{
		return model.GetBettingTime ();
	}
	public double GetTotalBettingMoney(int sitIndex) {
		return model.GetTotalBettingMoney (sitIndex);
	}

	public double GetUserMoney(int sitIndex) {
		return model.GetUserMoney (sitIndex);
	}

	public int GetUserCount() {
		return model.GetUserCount ();
	}

	public void PipingStart(string userID)
	{
		model.PipingStart (userID);
	}
	public void PipingEnd(string userID)
	{
		model.PipingEnd (userID);
	}

	/// <summary>
	/// Three overloads choose the user for a hand by seat index, NextMarkUserInfo or user ID. Each
	/// hands its argument straight to the matching UserModel overload.
	/// </summary>
	public void SetPipingUser(HandType hand, int sitIndex)
	{
		model.SetPipingUser(hand, sitIndex);
	}

	public void SetPipingUser(HandType hand, NextMarkUserInfo userInfo)
	{
		model.SetPipingUser(hand,userInfo);
	}

	public void SetPipingUser(HandType hand, string userid)
	{
		model.SetPipingUser(hand,userid);
	}
	public void ClearPipingUser(HandType hand)
	{
		model.ClearPipingUser (hand);
	}

	/// <summary>
	/// Entering takes a PririlinUserInfo while leaving takes a TableUserInfo, so callers need the
	/// right type for each.
	/// </summary>
	public void EnterUser(PririlinUserInfo userInfo) {
		model.EnterUser (userInfo);
	}

	public void EnterUserLevelUp(PririlinUserInfo userInfo) {

	}

	public void LeaveUser(TableUserInfo userInfo) {
		model.LeaveUser (userInfo);
	}

	public void LeaveAllUser() {
		model.LeaveAllUser ();
	}

	public void LoseAnimation() {
		model.LoseAnimation ();
	}

	public void WinAnimation() {
		model.WinAnimation ();
	}

	public void NaturalWinner() {
		model.NaturalWinner ();
	}

	public void RoyalWinner() {
		model.RoyalWinner ();
	}

	public void Payout()
	{
		model.Payout ();
	}

	public void TestAddMoney()
	{
		model.TestAddMoney ();
	}

	public int GetSitIndex(string userid)
	{
		return model.GetSitIndex (userid);
	}

	public string GetCuttingUser()
	{
		return model.GetCuttingUser ();
	}

	public void RestoreUserInfo(PririlinUserInfo userInfo)
	{
		model.RestoreUserInfo (userInfo);
	}

	public void UpdateEnterUser()
	{
		model.UpdateEnterUser ();
	}

    public void SetRealMoney(string name, double money)
    {
        model.SetRealMoney(name, money);
    }
}
