using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The baccarat lobby's screen: the user's money and level, the bet groups, the table list with each
/// table's big road, the best table and the jackpot. A table item's touch joins its table.
/// </summary>
public class LobbyUIController : MonoBehaviour
{
	public static LobbyUIController Instance;

	public UILabel moneyLabel;
	public UILabel levelLabel;
	public UILabel jackpotLabel;
	public LobbyBetGroupButtonView greenBetGroupButtonView;
	public LobbyBetGroupButtonView blueBetGroupButtonView;
	public LobbyBetGroupButtonView redBetGroupButtonView;
	public LobbyBigRoadMarker tableItem;
	public Transform tableGrid;
	public LobbyBestBigRoadMarker bestTableMarker;
	public UILabel bestTableLabel;

	private List<GameObject> tableItems = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public void SetGameInfo()
	{
		moneyLabel.text = ChipUtils.ChipToString(GameInfoManager.Instance.UserInfo.balance);
		levelLabel.text = "Lv." + GameInfoManager.Instance.UserInfo.level;
	}

	public void SetBetGroupButtonInfo()
	{
		foreach (LobbyBetGroupButtonView view in new[] { greenBetGroupButtonView, blueBetGroupButtonView, redBetGroupButtonView })
		{
			TableBetGroupInfomation info;
			if (GameInfoManager.Instance.TableBetGroupInfos.TryGetValue((int)view.betGroupType, out info))
				view.betRangeLabel.text = ChipUtils.ChipToString(info.Min_Bet) + " - " + ChipUtils.ChipToString(info.Max_Bet);
		}
	}

	/// <summary>
	/// One item per table, and the table with the longest run of one winner as the best table.
	/// </summary>
	public void SetTableListView()
	{
		foreach (GameObject item in tableItems)
			Destroy(item);
		tableItems.Clear();

		LobbyTable best = null;
		int bestRun = -1;
		foreach (LobbyTable table in GameInfoManager.Instance.LobbyTablesInfo.Datas.Values)
		{
			GameObject item = (GameObject)Instantiate(tableItem.gameObject);
			item.transform.parent = tableGrid;
			item.name = "Table" + table.num;
			item.SetActive(true);
			item.GetComponentInChildren<UILabel>().text = "Table " + table.num;
			item.GetComponent<LobbyBigRoadMarker>().ResetData(table.num);
			item.AddComponent<UIButtonMessage>().target = gameObject;
			item.GetComponent<UIButtonMessage>().functionName = "JoinTable";
			tableItems.Add(item);

			int run = LongestRun(table.scoreboard);
			if (run > bestRun)
			{
				bestRun = run;
				best = table;
			}
		}

		if (best != null)
		{
			GameInfoManager.Instance.BestTableInfo.table = new Table { num = best.num, scoreboard = best.scoreboard };
			bestTableLabel.text = "Table " + best.num;
			bestTableMarker.gameObject.SetActive(true);
			bestTableMarker.SetMarker();
		}
	}

	/// <summary>
	/// Selects the touched item's table with the bet group's limits and joins it; the reply is the
	/// table with its scores, then the table scene loads.
	/// </summary>
	void JoinTable(GameObject item)
	{
		GlobalVariables.SelectedTableID = item.GetComponent<LobbyBigRoadMarker>().tableNum;
		GlobalVariables.CurMinBet = GameInfoManager.Instance.TableBetGroupInfos[(int)GlobalVariables.curBetGroup].Min_Bet;
		GlobalVariables.CurMaxBet = GameInfoManager.Instance.TableBetGroupInfos[(int)GlobalVariables.curBetGroup].Max_Bet;
		DBManager.Instance.TableJoin(info =>
		{
			GameInfoManager.Instance.CurTableInfo = info;
			LoadingUIController.Instance.ShowTableLoadingUI();
		}, GlobalVariables.SelectedTableID);
	}

	private static int LongestRun(List<Table.Score> scores)
	{
		int longest = 0, run = 0;
		bigman_baccarat_scoreboard.BigRoad.Win last = bigman_baccarat_scoreboard.BigRoad.Win.Tie;
		foreach (Table.Score score in scores)
		{
			bigman_baccarat_scoreboard.BigRoad.Win winner = ScoreBoardUtils.GetWinner(score);
			if (winner == bigman_baccarat_scoreboard.BigRoad.Win.Tie)
				continue;
			run = winner == last ? run + 1 : 1;
			last = winner;
			longest = System.Math.Max(longest, run);
		}
		return longest;
	}

	public void SetJackpotInfo(double jackpot)
	{
		jackpotLabel.text = ChipUtils.ChipToString(jackpot);
	}
}
