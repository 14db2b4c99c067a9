using UnityEngine;

/// <summary>
/// Draws the best table's big road each time the lobby sets it, one sprite per non-tie result, with
/// repeated ties shown as a count sprite on the same cell.
/// </summary>
public class LobbyBestBigRoadMarker : MonoBehaviour
{
	private const int maxRow = 1000,
	                  maxCol = 6;

	public UIAtlas atlas;

	public Transform grid;

	int curRow;
	float posX = 307;

	public void SetMarker() {
		foreach(Transform child in transform) Destroy(child.gameObject);
		curRow = tieCount = 0;
		posX = 307;
		// The road must be created before any win() call, since every marker position is read from
		// it.
		bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(maxRow, maxCol);

		Table table = GameInfoManager.Instance.BestTableInfo.table;
		foreach(Table.Score score in table.scoreboard) {
			AddMarker(score);
		}

		// Resets the shared road so the next board that uses the singleton starts from an empty
		// grid.
		bigman_baccarat_scoreboard.BigRoad.instance.reset();
		grid.localPosition = new Vector3(posX, grid.localPosition.y, 0);
	}

	private UISprite sprite,
	                tieNumSprite;

	private int tieCount;

	private void AddMarker(Table.Score score) {
		if(IsTie(score)) {
			tieCount++;
			SetTieMarker(score);
		} else {
			// A non-tie result ends a tie run, so the next tie starts a new count at 1.
			tieCount = 0;
			CreateSprite(score);
		}

		bigman_baccarat_scoreboard.BigRoad.Win winner = ScoreBoardUtils.GetWinner(score);
		bigman_baccarat_scoreboard.BigRoadResult result = bigman_baccarat_scoreboard.BigRoad.instance.win(winner);
		// The road's row is used as x and its col as y, 30 units per cell, e.g. row 2, col 3 gives
		// (60, -90).
		sprite.transform.localPosition = new Vector3(result.row * 30, result.col * -30, -5);

		// Only from the second tie in a run does the count sprite exist to be moved.
		if(IsTie(score) && tieCount > 1) {
			tieNumSprite.transform.localPosition = new Vector3(result.row * 30, result.col * -30, -1);
		}

		// Past row 15 the grid slides 30 units left per new row, so the latest columns stay in
		// view; the shift is applied once, at the end of SetMarker.
		if(result.row > 15 && curRow != result.row) {
			curRow = result.row;
			posX -= 30;
		}
	}

	private void CreateSprite(Table.Score score) {
		string name = ScoreBoardUtils.GetMarkSpriteName(score);
		sprite = NGUITools.AddSprite(gameObject, atlas,name);
		sprite.depth = 100;
		sprite.transform.localScale = new Vector3(25, 25, 1);
	}

	public bool IsTie(Table.Score score) {
		return score == Table.Score.tie || score == Table.Score.tie_bp || score == Table.Score.tie_pp || score == Table.Score.tie_pp_bp;
	}

	public void SetTieMarker(Table.Score score) {
		if(tieCount == 1) {
			CreateSprite(score);
		} else if(tieCount == 2) {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TieNum0"+tieCount);
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(18, 22, 1);
			} else {
			tieNumSprite.spriteName = "TieNum0"+tieCount;
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(18, 22, 1);
			}
	}

	public void SetPosition(Transform marker, Table.Score score) {
		bigman_baccarat_scoreboard.BigRoad.Win winner = ScoreBoardUtils.GetWinner(score);
		bigman_baccarat_scoreboard.BigRoadResult result = bigman_baccarat_scoreboard.BigRoad.instance.win(winner);
		marker.localPosition = new Vector3(result.row * 30, result.col * -30, 0);
	}
}
