using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using S = Table.Score;

public class BaccaratTests : EngineTest
{
	static string Marks(Component board)
	{
		return string.Join(" ", board.GetComponentsInChildren<UISprite>().Select(s =>
			s.spriteName + "@" + s.transform.localPosition.x + "," + s.transform.localPosition.y));
	}

	static UISprite Forecast(string name)
	{
		return Make<UISprite>(name);
	}

	/// The table's scoreboard objects as the scene holds them; enabling the big road draws every road.
	static BigRoadMarker Board(params S[] scores)
	{
		GameInfoManager.Instance.CurTableInfo.table = new Table { num = 101, scoreboard = scores.ToList() };
		BigRoadMarker board = Make<BigRoadMarker>("BigRoad", false);
		board.grid = new GameObject("Grid").transform;
		board.BeadPlateMarker = Make<BeadPlateMarker>("BeadPlate");
		board.BigEyeMarker = Make<BigEyeMarker>("BigEye");
		board.SmallBoardMarker = Make<SmallBoardMarker>("Small");
		board.CockpoachPigMarker = Make<CockpoachPigMarker>("Cockroach");
		board.BeadPlateMarker.grid = board.BigEyeMarker.grid = board.SmallBoardMarker.grid = board.CockpoachPigMarker.grid = board.grid;
		ForecastMarker f = board.forecastMarker = Make<ForecastMarker>("Forecast");
		f.BigEyeForecastMarkerP = Forecast("BigEyeP"); f.SmallEyeForecastMarkerP = Forecast("SmallP"); f.CockroachForecastMarkerP = Forecast("CockroachP");
		f.BigEyeForecastMarkerB = Forecast("BigEyeB"); f.SmallEyeForecastMarkerB = Forecast("SmallB"); f.CockroachForecastMarkerB = Forecast("CockroachB");
		board.gameObject.SetActive(true);
		EngineLoop.Frame();
		return board;
	}

	[Fact]
	public void TheScoreboardDrawsEveryRoadAndTheForecast()
	{
		BigRoadMarker board = Board(S.player, S.player_pp, S.banker, S.tie, S.tie, S.banker, S.player, S.player, S.player, S.banker_bp, S.banker);

		Assert.Equal("P@0,0 P_pp@0,-30 B@30,0 T@30,0 TieNum02@30,0 B@30,-30 P@60,0 P@60,-30 P@60,-60 B_bp@90,0 B@90,-30", Marks(board));
		Assert.Equal("BeadP@0,0 BeadP_pp@0,-30 BeadB@0,-60 BeadT@0,-90 BeadT@0,-120 BeadB@0,-150 BeadP@30,0 BeadP@30,-30 BeadP@30,-60 BeadB_bp@30,-90 BeadB@30,-120",
			Marks(board.BeadPlateMarker));
		Assert.Equal("BN@0,0 BN@0,-18 BN@0,-40 PN@18,0 PN@18,-18 BN@39,0", Marks(board.BigEyeMarker));
		Assert.Equal("BN@0,0 PN@18,0 PN@18,-18 BN@39,0", Marks(board.SmallBoardMarker));
		Assert.Equal("BS@0,0", Marks(board.CockpoachPigMarker));
		ForecastMarker f = board.forecastMarker;
		Assert.Equal("PW BN BS", f.BigEyeForecastMarkerP.spriteName + " " + f.SmallEyeForecastMarkerP.spriteName + " " + f.CockroachForecastMarkerP.spriteName);
		Assert.Equal("BW PN PS", f.BigEyeForecastMarkerB.spriteName + " " + f.SmallEyeForecastMarkerB.spriteName + " " + f.CockroachForecastMarkerB.spriteName);
	}

	[Fact]
	public void TheBigRoadTurnsRightAtTheBottomAndBeforeATakenCell()
	{
		var scores = Enumerable.Repeat(S.player, 7).Concat(Enumerable.Repeat(S.banker, 6)).ToArray();
		BigRoadMarker board = Board(scores);

		string marks = Marks(board);
		Assert.StartsWith("P@0,0 P@0,-30 P@0,-60 P@0,-90 P@0,-120 P@0,-150 P@30,-150 B@30,0 B@30,-30 B@30,-60 B@30,-90 B@30,-120 B@60,-120", marks);
	}
}
