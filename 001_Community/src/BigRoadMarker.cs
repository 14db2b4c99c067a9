/*
 * Draws the big road and coordinates every other scoreboard view for the current table. SetMarker
 * recreates all road models at 1000 by 6, replays the table's whole scoreboard, and then moves
 * every grid; UpdateScoreBoard later appends only the scores past lastMarkerIdx. For each score,
 * AddAllMarker feeds the big road first and then the bead plate, big eye, small and cockroach
 * markers. The big road's SetPosition also refreshes the forecast, so the derived roads and the
 * forecast are queried only after BigRoad has taken the score.
 */
using bigman_baccarat_scoreboard;
using UnityEngine;

public class BigRoadMarker : MonoBehaviour
{
    private const int maxRow = 1000;
    private const int maxCol = 6;

    public UIAtlas atlas;
    public UIFont font;
    public Transform grid;
    public BigEyeMarker BigEyeMarker;
    public SmallBoardMarker SmallBoardMarker;
    public BeadPlateMarker BeadPlateMarker;
    public CockpoachPigMarker CockpoachPigMarker;
    public ForecastMarker forecastMarker;

    private int curRow = 0;
    private float posX = 0;
    private int lastMarkerIdx = 0;
    /// <summary>
    /// Holds the most recent mark sprite; consecutive ties reuse it instead of creating a new one.
    /// </summary>
    private UISprite sprite;
    /// <summary>
    /// Number overlay for a run of two or more ties; it is renamed, not recreated, as the run
    /// grows.
    /// </summary>
    private UISprite tieNumSprite;
    private int tieCount = 0;

    public void Reset()
    {
        foreach (var boardGrid in GetComponentsInChildren<UISprite>())
        {
            Destroy(boardGrid.gameObject);
        }

        // Reset also clears the forecast sprites, which OnEnable leaves unchanged.
        BeadPlateMarker.Clear();
        forecastMarker.Clear();
        BigEyeMarker.Clear();
        SmallBoardMarker.Clear();
        CockpoachPigMarker.Clear();

        SetMarker();
    }

    public void SetMarker()
    {
        // 초기화
        foreach (Transform child in gameObject.transform)
        {
            Destroy(child.gameObject);
        }

        posX = 0;
        // tieCount is reset together with the models, so a replay never continues a tie run from
        // the earlier board.
        tieCount = curRow = 0;
        lastMarkerIdx = 0;

        // Recreating the models before the replay keeps their state in step with lastMarkerIdx,
        // which starts again at 0.
        BigRoad.instance.createBigRoad(maxRow, maxCol);
        BeadPlate.instance.createBeadPlate(maxRow, maxCol);
        ForeCast.instance.createForecast(BigRoad.instance, maxRow, maxCol);
        BigEyeRoad.instance.createBigEyeRoad(BigRoad.instance, maxRow, maxCol);
        SmallRoad.instance.createSmallRoad(BigRoad.instance, maxRow, maxCol);
        CockroachPig.instance.createCockroachPig(BigRoad.instance, maxRow, maxCol);
        
        
        var table = GameInfoManager.Instance.CurTableInfo.table;

        foreach (Table.Score score in table.scoreboard)
        {
            AddAllMarker(score);
        }

        SetGridPosition();
    }

    private void SetGridPosition()
    {
        // 오버 플로우가 발생하는 시점부터 x 축에 대한 포지션 이동
        grid.localPosition = new Vector3(posX, grid.localPosition.y, 0);
        BeadPlateMarker.SetGridPostion();
        BigEyeMarker.SetGridPostion();
        SmallBoardMarker.SetGridPostion();
        CockpoachPigMarker.SetGridPostion();
    }

    private void AddAllMarker(Table.Score score)
    {
        AddMarker(score);
        BeadPlateMarker.AddMarker(score);
        BigEyeMarker.AddMarker(score);
        SmallBoardMarker.AddMarker(score);
        CockpoachPigMarker.AddMarker(score);
        // Counts scores already drawn so UpdateScoreBoard adds only newer entries.
        lastMarkerIdx++;
    }

    void OnEnable()
    {
        BeadPlateMarker.Clear();
        BigEyeMarker.Clear();
        SmallBoardMarker.Clear();
        CockpoachPigMarker.Clear();

        SetMarker();
    }

    public void UpdateScoreBoard()
    {
        var table = GameInfoManager.Instance.CurTableInfo.table;

        // Starts where the last pass stopped, so each score is drawn once; if the scoreboard is no
        // longer than lastMarkerIdx, nothing is added.
        for (int i = lastMarkerIdx; i < table.scoreboard.Count; i++)
        {
            var score = table.scoreboard[i];
            AddAllMarker(score);
        }
        SetGridPosition();
    }

    /// <summary>
    /// 3. 마커 추가 -> Score
    /// </summary>
    private void AddMarker(Table.Score score)
    {
        // Tie 타입일 때
        if (ScoreBoardUtils.IsTieWin(score))
        {
            tieCount++;
            SetTieMarker(score);
        }
        else
        {
            tieCount = 0;
            CreateSprite(score);
        }
        // sprite is the field set by CreateSprite, so for the second and later ties in a row the
        // existing mark is positioned again.
        SetPosition(sprite.transform, score);

    }

    private void CreateSprite(Table.Score score)
    {
        var spriteName = ScoreBoardUtils.GetMarkSpriteName(score);
        sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
        sprite.depth = 10;
        sprite.transform.localScale = new Vector3(25, 25, 1);
    }

    // Tie 타입의 경우
    public void SetTieMarker(Table.Score score)
    {
        // Three ties in a row: the first creates the mark, the second adds the TieNum02 overlay,
        // and the third renames the overlay to TieNum03.
        if (tieCount == 1)
        {
            CreateSprite(score);
        }
        else if (tieCount == 2)
        {
            tieNumSprite = NGUITools.AddSprite(gameObject, atlas, "TieNum0" + tieCount);
            tieNumSprite.depth = 100;
            tieNumSprite.transform.localScale = new Vector3(18, 22, 1);
        }
        else
        {
            tieNumSprite.spriteName = "TieNum0" + tieCount;
            tieNumSprite.depth = 100;
            tieNumSprite.transform.localScale = new Vector3(18, 22, 1);
        }
    }

    /// <summary>
    /// 4. 마커 포지션 설정
    /// </summary>
    public void SetPosition(Transform marker, Table.Score score)
    {
        var winner = ScoreBoardUtils.GetWinner(score);
        var bigRoadResult = BigRoad.instance.win(winner);

        // Called right after BigRoad takes the new entry, so the forecast sprites match the big
        // road as it is now.
        forecastMarker.AddMarker();
        marker.localPosition = new Vector3(bigRoadResult.row * 30, bigRoadResult.col * -30, 0);

        // 타이의 경우 숫자 스프라이트의 포지션 변경
        if (ScoreBoardUtils.IsTieWin(score) && tieCount > 1)
        {
            // 숫자 스프라이트의 z 포지션을 -1로 두어 마커 보다 위에 배치
            tieNumSprite.transform.localPosition = new Vector3(bigRoadResult.row * 30, bigRoadResult.col * -30, -1);
        }

        // 다음 열 추가 필요
        if (bigRoadResult.row > 33 && curRow != bigRoadResult.row)
        {
            // Past row 33, the grid moves one 30-unit cell left for each newly seen row.
            curRow = bigRoadResult.row;
            posX -= 30;
        }
    }
}
