/*
 * Draws one lobby table's big road with 15-pixel NGUI sprites. ResetData clears the old sprites,
 * copies that table's scoreboard from LobbyTablesInfo and replays it twice through the shared
 * BigRoad singleton. The first pass fills TestBoard with each cell's result and tie count and
 * learns the last row; the second lays out the sprites. From row 8 on, only the last eight rows
 * are drawn from TestBoard, starting at x 15; below that, each score is replayed through
 * AddMarker, which gets its positions from BigRoad. BigRoad is reset at the end, leaving it empty
 * for the next caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyBigRoadMarker : MonoBehaviour
{
	public UIAtlas atlas;
	
	int row = 200,
		col = 6;

	UISprite sprite;

	public int tableNum = -1;

	private GameObject TableList;

	private List<LobbyScoreData> OriginalList = new List<LobbyScoreData>();

	private List<Table.Score> InverseList = new List<Table.Score>();

	private List<Table.Score> LobbyMarkerList = new List<Table.Score>();

	public int SetTestBoardRow = 50;

	public int SetTestBoardCol = 6;

	/// <summary>
	/// The pixel step per road row along x and per column along y; the negative value stacks
	/// columns downward.
	/// </summary>
	private int SetPositionRow = 18;

	private int SetPositionCol = -19;

	/// <summary>
	/// One cell per road position: the result placed there, how many ties landed on it, and the
	/// latest tie score.
	/// </summary>
	private LobbyScoreData[,] TestBoard;

	/// <summary>
	/// The first road row drawn when the board is windowed; subtracting it puts that row at x 15.
	/// </summary>
	private int TDataRow;

	private int TCountBackWard;

	private int CountMaxRow;

	private UISprite tieNumSprite;

	/// <summary>
	/// The length of the current run of consecutive ties in AddMarker; any non-tie resets it to 0.
	/// </summary>
	private int tieCount;

	public void ResetData(int tableNumber) {

		foreach(UISprite sprite in GetComponentsInChildren<UISprite>())
			Destroy(sprite.gameObject);

		tableNum = tableNumber;
		tieCount = 0;
		tieNumSprite = null;

		TestBoard = new LobbyScoreData[row, SetTestBoardCol];
		
		for(int i = 0; i < row; i++) {
			for(int j = 0; j < SetTestBoardCol; j++) {	
				TestBoard[i,j].Score = Table.Score.none;
				TestBoard[i,j].TieNum = 0;
			}
		}
		
		OriginalList.Clear();
		InverseList.Clear();
		LobbyMarkerList.Clear();

		foreach(Table.Score score in GameInfoManager.Instance.LobbyTablesInfo.Datas[tableNumber].scoreboard) {
			LobbyScoreData TestValue;
			TestValue = new LobbyScoreData();
			TestValue.TieNum = 0;
			TestValue.Score = score;
			
			OriginalList.Add(TestValue);			
		}

		bigman_baccarat_scoreboard.BigRoad.instance.reset();
		bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(row, col);
		
		
		for(int i= 0; i < OriginalList.Count; i++) 
		{
			SetTestBoardData(OriginalList[i]);				
		}
		
		
		// The replay branch below asks BigRoad for positions again, so it needs an empty road.
		bigman_baccarat_scoreboard.BigRoad.instance.reset();
		bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(row, col);

		
		if(CountMaxRow >= 8) {
			// Keeps the last eight rows: CountMaxRow 12 gives TDataRow 5 and draws rows 5 to 12,
			// with row 12 landing at x 7 * 18 + 15 = 141.
			TDataRow = CountMaxRow - 7;
			
			for(int i=TDataRow; i<=CountMaxRow; i++)
			{	
				for(int k=0; k<col; k++) {
					if(TestBoard[i,k].Score == Table.Score.none)
						continue;
					
					SetLobbyMarker(TestBoard[i,k], i, k);
				}
			}
		} else {
			for(int k= 0; k < OriginalList.Count; k++) {
				AddMarker(OriginalList[k].Score);			
			}
		}
		
		bigman_baccarat_scoreboard.BigRoad.instance.reset();
	}

	public void SetTestBoardData(LobbyScoreData Test) {
		int row = 0;
		int col = 0;
		bigman_baccarat_scoreboard.BigRoad.Win winner;
		
		winner = ScoreBoardUtils.GetWinner(Test.Score);
		bigman_baccarat_scoreboard.BigRoadResult result = bigman_baccarat_scoreboard.BigRoad.instance.win(winner);
		
		row = result.row;
		col = result.col;
		
		// TestBoard is as wide as the road, so every result is recorded.
		if(row < TestBoard.GetLength(0)) {
			
			// A tie adds to the cell the road returns, keeps any score already there, and records
			// itself in TieScore; any other result replaces the whole cell.
			if(winner == bigman_baccarat_scoreboard.BigRoad.Win.Tie) {
				TestBoard[row,col].TieNum += 1;
				
				if(TestBoard[row,col].Score != Table.Score.none)
					TestBoard[row,col].Score = TestBoard[row,col].Score;
				else
					TestBoard[row,col].Score = Test.Score;
				
				TestBoard[row,col].TieScore = Test.Score;
			}
			else
				TestBoard[row,col] = Test;
			
			
			CountMaxRow = row;
		}
	}

	public void SetLobbyMarker(LobbyScoreData Data, int PositionRow, int PositionCol) {

		// Clearing tieNumSprite keeps a count sprite left over from an earlier cell from being
		// moved here. With one tie, the second SetTestPosition places the tie-score sprite; with
		// more, it places the TS sprite.
		if(Data.TieNum > 0) {
			tieNumSprite = null;
			CreateSprite(Data.Score);
			SetTestPosition(sprite.transform, Data, PositionRow, PositionCol);
			
			SetTestTieMarker(Data);			
		} else 
			CreateSprite(Data.Score);
		
		SetTestPosition(sprite.transform, Data, PositionRow, PositionCol);

	}

	private void AddMarker(Table.Score score) {
		if(ScoreBoardUtils.IsTieWin(score)) {
			tieCount++;
			SetTieMarker(score);
		} else {
			tieCount = 0;
			CreateSprite(score);
		}

		// SetPosition advances BigRoad, so it must run exactly once per score and in scoreboard
		// order.
		SetPosition(sprite.transform, score);
	}

	public void SetTestPosition(Transform marker, LobbyScoreData Data, int PositionRow, int PositionCol) {
		// Example: row 7, TDataRow 5 and column 2 give the local position (51, -38, -20).
		marker.localPosition = new Vector3((PositionRow - TDataRow) * SetPositionRow + 15, PositionCol * SetPositionCol, -20);
		
		if(Data.TieNum > 1) {
			if(tieNumSprite != null)
				tieNumSprite.transform.localPosition = new Vector3((PositionRow - TDataRow) * SetPositionRow + 15, PositionCol * SetPositionCol, -20);
		}
		
		
	}

	public void SetPosition(Transform marker, Table.Score score) {
		bigman_baccarat_scoreboard.BigRoad.Win winner = ScoreBoardUtils.GetWinner(score);
		bigman_baccarat_scoreboard.BigRoadResult result = bigman_baccarat_scoreboard.BigRoad.instance.win(winner);
		marker.localPosition = new Vector3(result.row * SetPositionRow + 15, result.col * SetPositionCol, -20);
		if(ScoreBoardUtils.IsTieWin(score) && tieCount > 1 && tieNumSprite != null)
			tieNumSprite.transform.localPosition = new Vector3(result.row * SetPositionRow + 15, result.col * SetPositionCol, -20);
	}

	private void CreateSprite(Table.Score score) {
		string name = ScoreBoardUtils.GetMarkSpriteName(score);

		sprite = NGUITools.AddSprite(gameObject, atlas, name);
		sprite.transform.parent = gameObject.transform;
		sprite.depth = 100;
		sprite.transform.localScale = new Vector3(15, 15, 1);
	}
	
	public void SetTieMarker(Table.Score score) {
		// The first tie of a run draws an ordinary marker; each later tie adds a fresh TS sprite
		// and makes it tieNumSprite.
		if(tieCount == 1) {
			CreateSprite(score);
		} else if(tieCount == 2) {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(15, 15, 1);			
		} else {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(15, 15, 1);			
		}
	}

	public void SetTestTieMarker(LobbyScoreData Data) {
		if(Data.TieNum == 1) {
			
			string name = ScoreBoardUtils.GetMarkSpriteName(Data.TieScore);
			sprite = NGUITools.AddSprite(gameObject, atlas, name);
			sprite.transform.parent = gameObject.transform;
			sprite.depth = 100;
			sprite.transform.localScale = new Vector3(15, 15, 1);
			

		} else if(Data.TieNum == 2) {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(15, 15, 1);			
		} else {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(15, 15, 1);			
		}
	}

	public void RemoveSprite() {
		foreach(Transform child in transform) {
			Destroy(child.gameObject);
		}
	}
}
