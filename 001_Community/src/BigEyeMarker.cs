/*
 * Draws big-eye-road markers: each score advances BigEyeRoad.instance, and a small marker is drawn
 * only when the result is RED or BLUE. Markers sit on an 18-unit grid with extra gaps after every
 * second row and column. Once rows pass 25, posX is recomputed, so SetGridPostion, which
 * BigRoadMarker calls after each batch, keeps the newest rows in view.
 */
using UnityEngine;
using bigman_baccarat_scoreboard;

public class BigEyeMarker : MonoBehaviour
{
    public UIAtlas atlas;
    public Transform grid;

    private int curRow = 0;
    private float posX = 0;

    private string playerWinStr = "PN";
    private string bankerWinStr = "BN";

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
        string spriteName = string.Empty;
        
        if (ScoreBoardUtils.IsPlayerWin(score))
        {
            spriteName = playerWinStr;
        }
        else
        {
            spriteName = bankerWinStr;
        }



        // win takes no score; BigRoadMarker.AddAllMarker has already passed the score to BigRoad,
        // the road this one was built on in SetMarker.
        var bigEyeRoadResult = BigEyeRoad.instance.win();

        if (bigEyeRoadResult.result == EtcResult.Result.RED)
        {
            spriteName = bankerWinStr;
            var sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
            sprite.depth = 10;
            sprite.transform.localScale = new Vector3(16, 16, 1);

            SetPosition(sprite.transform, bigEyeRoadResult);
        }
        else if (bigEyeRoadResult.result == EtcResult.Result.BLUE)
        {
            spriteName = playerWinStr;
            var sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
            sprite.depth = 10;
            sprite.transform.localScale = new Vector3(16, 16, 1);

            SetPosition(sprite.transform, bigEyeRoadResult);
        }
    }
    public void SetPosition(Transform marker, EtcResult bigEyeRoadResult)
    {
        // Integer halves add a 3-unit gap after every two rows and a 4-unit gap after every two
        // columns: row 5, column 3 gives px 2, py 1 and position (96, -58).
        int px = bigEyeRoadResult.row / 2;
        int py = bigEyeRoadResult.col / 2;

        marker.localPosition = new Vector3(bigEyeRoadResult.row * 18 + px *3, bigEyeRoadResult.col * -18 + py*-4, 0);

        // 6보드 확장
        if (bigEyeRoadResult.row > 25 && curRow != bigEyeRoadResult.row)
        {
            curRow = bigEyeRoadResult.row;
            // Row 26 gives px 13, so posX = -18 - 39 = -57.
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
