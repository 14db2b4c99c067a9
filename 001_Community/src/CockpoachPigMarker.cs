/*
 * Draws cockroach-road markers. Ties are skipped before the road is queried; any other score
 * advances CockroachPig.instance and draws a small red or blue marker unless the result is NON.
 * Placement and the overflow offset past row 25 use the same 18-unit grid, with group gaps, as the
 * big-eye markers.
 */
using bigman_baccarat_scoreboard;
using UnityEngine;

public class CockpoachPigMarker : MonoBehaviour
{
    public UIAtlas atlas;
    public Transform grid;

    private int curRow = 0;
    private float posX = 0;

    private string redStr = "BS";
    private string blueStr = "PS";

    // 전체 초기화
    public void Clear()
    {
        posX = 0;
        curRow = 0;
        foreach (Transform child in gameObject.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 3. 마커 추가 -> Score
    /// </summary>
    public void AddMarker(Table.Score score)
    {
        if (ScoreBoardUtils.IsTieWin(score))
        {
            // Returning before win means a tie never advances the cockroach road.
            return;
        }

        var cockroachPigResult = CockroachPig.instance.win();

        if (cockroachPigResult.result != EtcResult.Result.NON)
        {
            string spriteName = string.Empty;
            if (cockroachPigResult.result == EtcResult.Result.RED)
            {
                spriteName = redStr;
            }
            else
            {
                spriteName = blueStr;
            }
            var sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
            sprite.depth = 10;
            sprite.transform.localScale = new Vector3(16, 16, 1);

            SetPosition(sprite.transform, cockroachPigResult);
        }            
    }
    public void SetPosition(Transform marker, EtcResult cockroachPigResult)
    {
        // row/2 is integer division done before the conversion to float: row 5 gives 2, so x = 90
        // + 6 = 96.
        float px = cockroachPigResult.row/2;
        float py = cockroachPigResult.col/2;

        marker.localPosition = new Vector3(cockroachPigResult.row * 18 + px*3, cockroachPigResult.col * -18 + py*-4, 0);

        // 6보드 확장
        if (cockroachPigResult.row > 25 && curRow != cockroachPigResult.row)
        {
            curRow = cockroachPigResult.row;
            // Row 26 gives posX = -18 + 13 * -3 = -57.
            posX = (curRow - 25) * -18 + px*-3;
        }
    }

    /// <summary>
    /// 5. 보드 이동
    /// </summary>
    public void SetGridPostion()
    {
        // 오버 플로우가 발생하는 시점부터 x 축에 대한 포지션 이동
        grid.localPosition = new Vector3(posX, grid.localPosition.y, 0);
    }
  
}
