using UnityEngine;

public class ScoreBoardTest : MonoBehaviour {

    //바카라 보드의 최대 크기
    const int maxRow = 1000;
    const int maxCol = 6;

    //바카라 보드 현재 행번
    private int curRow = 0;

    //마지막 마커의 X 버젼
    private float posX;

    public GameObject playerWinBox;
    public GameObject bankerWinBox;
    public GameObject tieBox;

    // Use this for initialization
    void Start () {
		
      // The grid of 1000 rows by 6 columns must exist before any win call.
      bigman_baccarat_scoreboard.BigRoad.instance.createBigRoad(maxRow,maxCol);
    }

    int lastMarkerIdx = 0;
    public void PlayerWin()
    {
       

        //박스 연결
        var result = bigman_baccarat_scoreboard.BigRoad.instance.win(bigman_baccarat_scoreboard.BigRoad.Win.Player);
        // Each result spawns a new box, and none are reused.
        var box  = Instantiate(playerWinBox);
        // Row maps to x and column to negative y, one unit apart. For example, row 3, column 2
        // gives (3, -2, 0).
        box.transform.position = new Vector3(result.row , result.col * -1 , 0);
    }

    public void BankerWin()
    {
        //뱅커가 이겼을때
        var result = bigman_baccarat_scoreboard.BigRoad.instance.win(bigman_baccarat_scoreboard.BigRoad.Win.Banker);
        var box = Instantiate(bankerWinBox);
        box.transform.position = new Vector3(result.row, result.col * -1, 0);
    }

    public void Tie()
    {
        //비겼을때
        var result = bigman_baccarat_scoreboard.BigRoad.instance.win(bigman_baccarat_scoreboard.BigRoad.Win.Tie);
        var box = Instantiate(tieBox);
        box.transform.position = new Vector3(result.row, result.col * -1, 0);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
