/*
 * Draws the current table's big road with 37-pixel NGUI sprites. Reset, which Start also runs,
 * clears the old sprites, copies CurTableInfo's scoreboard and replays it twice through the shared
 * BigRoad singleton. The first pass fills TestBoard with each cell's result and tie count and
 * learns the last row; the second lays out the sprites. From row 30 on, only the last thirty rows
 * are drawn from TestBoard, starting at x 0; below that, each score is replayed through AddMarker.
 * BigRoad is reset at the end, leaving it empty for the next caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableInfoBigRoadMarker : MonoBehaviour
{
	private const int maxRow = 1000,
	                  maxCol = 6;

	public UIAtlas atlas;
	public UIFont font;

	public Transform grid;

	private UISprite sprite,
	                tieNumSprite;

	private int tieCount;

	private int CountMaxRow;

	private List<LobbyScoreData> OriginalList = new List<LobbyScoreData>();
	
	public int SetTestBoardRow = 50;
	
	public int SetTestBoardCol = 6;
	
	/// <summary>
	/// Rows follow maxRow and columns follow SetTestBoardCol; each cell holds its result, its tie
	/// count and the latest tie score.
	/// </summary>
	private LobbyScoreData[,] TestBoard;
	
	private int TDataRow;

	private int TCountBackWard;

	/// <summary>
	/// The pixel step per road row along x and per column down y.
	/// </summary>
	private int SetPositionRow = 37;
	
	private int SetPositionCol = -37;

	private int SpriteSize = 37;
	
	private int TieSize = 37;

	void Start() {
		Reset();
	}
	
	public void Reset() {

		foreach(UISprite sprite in GetComponentsInChildren<UISprite>())
			Destroy(sprite.gameObject);

		TestBoard = new LobbyScoreData[maxRow, SetTestBoardCol];
		
		// Every cell is marked empty so the drawing loop can skip cells that no result reached.
		for(int i = 0; i < maxRow; i++) {
			for(int j = 0; j < SetTestBoardCol; j++) {	
				TestBoard[i,j].Score = Table.Score.none;
				TestBoard[i,j].TieNum = 0;
			}
		}
		
		OriginalList.Clear(); 
		tieCount = 0;

		Table table = GameInfoManager.Instance.CurTableInfo.table;

		foreach(Table.Score score in table.scoreboard) {
			LobbyScoreData TestValue;
			TestValue = new LobbyScoreData();
			TestValue.TieNum = 0;
			TestValue.Score = score;
			
			OriginalList.Add(TestValue);			
		}

		bigman_baccarat_scoreboard.BigRoad.instance.reset();
		bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(maxRow, maxCol);
		
		
		for(int i= 0; i < OriginalList.Count; i++) 
		{
			SetTestBoardData(OriginalList[i]);				
		}
		
		
		bigman_baccarat_scoreboard.BigRoad.instance.reset();
		bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(maxRow, maxCol);


		if(CountMaxRow >= 30) {
			// Keeps the last thirty rows: CountMaxRow 40 gives TDataRow 11 and draws rows 11 to
			// 40, with row 40 at x 29 * 37 = 1073.
			TDataRow = CountMaxRow - 29;
			
			for(int i=TDataRow; i<=CountMaxRow; i++)
			{	
				for(int k=0; k<maxCol; k++) {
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
	
	
	public void SetTestPosition(Transform marker, LobbyScoreData Data, int PositionRow, int PositionCol) {
		// Example: row 15, TDataRow 11 and column 2 give the local position (148, -74, -20).
		marker.localPosition = new Vector3((PositionRow - TDataRow) * SetPositionRow, PositionCol * SetPositionCol, -20);
		
		if(Data.TieNum > 1) {
			if(tieNumSprite != null)
				tieNumSprite.transform.localPosition = new Vector3((PositionRow - TDataRow) * SetPositionRow, PositionCol * SetPositionCol, -20);
		}
		
		
	}

	public void SetTestTieMarker(LobbyScoreData Data) {
		if(Data.TieNum == 1) {

			string name = ScoreBoardUtils.GetMarkSpriteName(Data.TieScore);
			sprite = NGUITools.AddSprite(gameObject, atlas, name);
			sprite.transform.parent = gameObject.transform;
			sprite.depth = 100;
			sprite.transform.localScale = new Vector3(SpriteSize, SpriteSize, 1);
			
		} else if(Data.TieNum == 2) {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(TieSize, TieSize, 1);
		} else {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(TieSize, TieSize, 1);
		}
	}

	private void CreateSprite(Table.Score score) {
		string name = ScoreBoardUtils.GetMarkSpriteName(score);

		sprite = NGUITools.AddSprite(gameObject, atlas, name);
		sprite.transform.parent = gameObject.transform;
		sprite.depth = 100;
		sprite.transform.localScale = new Vector3(SpriteSize, SpriteSize, 1);
	}


	private void AddMarker(Table.Score score) {
		if(ScoreBoardUtils.IsTieWin(score)) {
			tieCount++;
			SetTieMarker(score);
		} else {
			tieCount = 0;
			CreateSprite(score);
		}
		
		SetPosition(sprite.transform, score);
	}

	/// <summary>
	/// Calling BigRoad.win advances the road, so each score must pass through here once and in
	/// order; the count sprite moves only from the second consecutive tie on.
	/// </summary>
	public void SetPosition(Transform marker, Table.Score score) {
		bigman_baccarat_scoreboard.BigRoad.Win winner = ScoreBoardUtils.GetWinner(score);
		bigman_baccarat_scoreboard.BigRoadResult result = bigman_baccarat_scoreboard.BigRoad.instance.win(winner);
		marker.localPosition = new Vector3(result.row * SetPositionRow, result.col * SetPositionCol, -20);
		if(ScoreBoardUtils.IsTieWin(score) && tieCount > 1 && tieNumSprite != null)
			tieNumSprite.transform.localPosition = new Vector3(result.row * SetPositionRow, result.col * SetPositionCol, -20);
	}

	public void SetTieMarker(Table.Score score) {
		// The first tie of a run draws an ordinary marker; each later tie adds a fresh TS sprite
		// that becomes tieNumSprite.
		if(tieCount == 1) {
			CreateSprite(score);
		} else if(tieCount == 2) {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(TieSize, TieSize, 1);
		} else {
			tieNumSprite = NGUITools.AddSprite(gameObject, atlas,"TS");
			tieNumSprite.depth = 100;
			tieNumSprite.transform.localScale = new Vector3(TieSize, TieSize, 1);
		}
	}

	public void RemoveSprite() {
		foreach(Transform child in transform) {
			Destroy(child.gameObject);
		}
	}
}
