/*
 * Draws one bead-plate marker per score at the cell that BeadPlate.instance returns, and shifts
 * its grid left once rows pass 15. BigRoadMarker drives it: it calls Clear, passes each score to
 * AddMarker, then calls SetGridPostion to apply the accumulated offset.
 */
using bigman_baccarat_scoreboard;
using UnityEngine;

public class BeadPlateMarker : MonoBehaviour
{
    public UIAtlas atlas;
    public Transform grid;

    private int curRow = 0;
    private float posX = 0;

    // 전체 초기화
    public void Clear()
    {
        posX = 0;
        curRow = 0;

        // 모든 자식 컴포넌트를 Destroy 한다.
        foreach (Transform child in gameObject.transform)
        {
            // Unity destroys these objects at the end of the frame, so until then they still
            // appear as children.
            Destroy(child.gameObject);
        }
    }
    public void AddMarker(Table.Score score)
    {
        string spriteName = string.Empty;
        // All three branches use the same sprite lookup; the only difference is the winner passed
        // to BeadPlate.
        BeadPlate.Win targetWin = BeadPlate.Win.PLAYER;

        if (ScoreBoardUtils.IsPlayerWin(score))
        {
            targetWin = BeadPlate.Win.PLAYER;
            spriteName = ScoreBoardUtils.GetBeadPlateSpriteName(score);
        }else if (ScoreBoardUtils.IsBankerWin(score))
        {
            targetWin = BeadPlate.Win.BANKER;
            spriteName = ScoreBoardUtils.GetBeadPlateSpriteName(score);
        }
        else
        {
            targetWin = BeadPlate.Win.TIE;
            spriteName = ScoreBoardUtils.GetBeadPlateSpriteName(score);
        }

        var sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
        sprite.depth = 10;
        sprite.transform.localScale = new Vector3(25, 25, 1);

        SetPosition(sprite.transform, targetWin);

    }

    private void SetPosition(Transform marker, BeadPlate.Win winner)
    {
        var beadPlateResult = BeadPlate.instance.win(winner);
        // Each cell is 30 units, so row 3, column 2 lands at (90, -60).
        marker.localPosition = new Vector3(beadPlateResult.row * 30, beadPlateResult.col * -30, 0);

        // 다음 열 추가 필요
        if (beadPlateResult.row > 15 && curRow != beadPlateResult.row)
        {
            // Past row 15, each newly seen row moves the grid one cell left: the first marker in
            // row 16 sets posX to -30, and row 17 sets it to -60.
            curRow = beadPlateResult.row;
            posX -= 30;
        }
    }

    // 그리드
    public void SetGridPostion()
    {
        // 오버 플로우가 발생하는 시점부터 x 축에 대한 포지션 이동
        grid.localPosition = new Vector3(posX, grid.localPosition.y, 0);
    }
}
