/*
 * Places small road markers with NGUI: ties are skipped, every other score advances the shared
 * SmallRoad, and each placed result adds a 16-pixel red BN or blue PN sprite. SetPosition also
 * works out the grid scroll, which SetGridPostion applies afterwards; Clear resets both.
 */
using UnityEngine;

public class SmallBoardMarker : MonoBehaviour
{
	public UIAtlas atlas;
	
	public Transform grid;

	int curRow;
	float posX;

	public void Clear() {
		posX = 0;
		curRow = 0;
		foreach(Transform child in gameObject.transform) {
			Destroy(child.gameObject);
		}
	}

	private string blueStr = "PN";//파랑
	private string redStr = "BN";//빨강

	public void AddMarker(Table.Score score) {
		if(ScoreBoardUtils.IsTieWin(score))
			return;

		bigman_baccarat_scoreboard.EtcResult result = bigman_baccarat_scoreboard.SmallRoad.instance.win();
		
		// A NON result means the small road places no marker for this hand.
		if(result.result != bigman_baccarat_scoreboard.EtcResult.Result.NON) {
			string sprite = string.Empty;
			if(result.result == bigman_baccarat_scoreboard.EtcResult.Result.RED) {
				sprite = redStr;
			} else {
				sprite = blueStr;
			}

			UISprite smallSprite = NGUITools.AddSprite(this.gameObject, atlas, sprite);
			smallSprite.depth = 10;
			smallSprite.transform.localScale = new Vector3(16, 16, 1);

			SetPosition(smallSprite.transform, result);
		}
	}

	public void SetPosition(Transform marker, bigman_baccarat_scoreboard.EtcResult smallRoadResult) {
		// Halving in integers before the float conversion adds 3 px after every two rows and 4 px
		// after every two columns: row 5, column 3 gives (96, -58).
		float intervalGapX = (smallRoadResult.row / 2);
		float intervalGapY = (smallRoadResult.col / 2);

		marker.localPosition = new Vector3(smallRoadResult.row * 18 + (intervalGapX * 3), smallRoadResult.col * -18 + (intervalGapY * -4), 0);

		if(smallRoadResult.row > 25 && curRow != smallRoadResult.row) {
			curRow = smallRoadResult.row;
			
			// Past row 25 the grid scrolls left; row 27 gives -36 - 39 = -75.
			posX = ((curRow - 25) * -18) + (intervalGapX * -3);
		}
	}

	public void SetGridPostion() {
		grid.localPosition = new Vector3(posX, grid.localPosition.y, 0);
	}
}
