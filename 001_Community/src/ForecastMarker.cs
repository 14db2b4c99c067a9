/*
 * Shows six forecast sprites, one per road (big eye, small, cockroach) for the player prediction
 * and one per road for the banker prediction. BigRoadMarker calls AddMarker after every big-road
 * step. AddMarker asks ForeCast.instance to predict from its predicted big road, then maps each of
 * the six results to a sprite name. Clear blanks all six sprites and is called from
 * BigRoadMarker.Reset.
 */
using bigman_baccarat_scoreboard;
using UnityEngine;

public class ForecastMarker : MonoBehaviour
{
    // 빅 아이
    public UISprite BigEyeForecastMarkerP;
    // 스몰 에이스
    public UISprite SmallEyeForecastMarkerP;
    // 바퀴
    public UISprite CockroachForecastMarkerP;

    // 빅 아이
    public UISprite BigEyeForecastMarkerB;
    // 스몰 에이스
    public UISprite SmallEyeForecastMarkerB;
    // 바퀴
    public UISprite CockroachForecastMarkerB;
    

    /// <summary>
    /// These names are public, so values set on the component in the Unity inspector replace these
    /// initializers.
    /// </summary>
    public string BigEyeCorrect = "BW";
    public string BigEyeIncorrect = "PW";

    public string SmallEyeCorrect = "BN";
    public string SmallEyeIncorrect = "PN";

    public string CockroachCorrect = "BS";
    public string CockroachIncorrect = "PS";

    /// <summary>
    /// Shown when a road gives no prediction, and after Clear.
    /// </summary>
    public string NullSprite = "BJackpot_Bg";

    public void Clear()
    {
        // GetComponent returns the first UISprite on each field's GameObject, and that sprite is
        // the one whose name changes.
        BigEyeForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        SmallEyeForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        CockroachForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        BigEyeForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
        SmallEyeForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
        CockroachForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
    }
    public void AddMarker()
    {
        // Runs once per big-road step, including during a full replay, so after SetMarker only the
        // predictions for the final score remain visible.
        ForeCast.instance.PredictWin(ForeCast.instance.PredictBigRoad);

        var predictBigEyePlayer = ForeCast.instance.PredictBigEyePlayer;
        var predictBigEyeBanker = ForeCast.instance.PredictBigEyeBanker;
        var predictSmallEyePlayer = ForeCast.instance.PredictSmallEyePlayer;
        var predictSmallEyeBanker = ForeCast.instance.PredictSmallEyeBanker;
        var predictCockroachPlayer = ForeCast.instance.PredictCockroachPlayer;
        var predictCockroachBanker = ForeCast.instance.PredictCockroachBanker;

        // 예측 적중 시
        if (predictBigEyePlayer == EtcResult.Result.RED)
        {
            // RED selects the Correct sprite, BLUE the Incorrect one and NON the blank one; the
            // same mapping repeats for each road and side.
            BigEyeForecastMarkerP.GetComponent<UISprite>().spriteName = BigEyeCorrect;
        }
        if (predictBigEyeBanker == EtcResult.Result.RED)
        {
            BigEyeForecastMarkerB.GetComponent<UISprite>().spriteName = BigEyeCorrect;
        }

        // 예측 미적중 시
        if (predictBigEyePlayer == EtcResult.Result.BLUE)
        {
            // Each check is separate, so a value other than RED, BLUE or NON leaves that sprite as
            // the previous call set it.
            BigEyeForecastMarkerP.GetComponent<UISprite>().spriteName = BigEyeIncorrect;
        }
        if (predictBigEyeBanker == EtcResult.Result.BLUE)
        {
            BigEyeForecastMarkerB.GetComponent<UISprite>().spriteName = BigEyeIncorrect;
        }

        // 예측 안할 시
        if (predictBigEyePlayer == EtcResult.Result.NON)
        {
            BigEyeForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        }
        if (predictBigEyeBanker == EtcResult.Result.NON)
        {
            BigEyeForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
        }

        // 예측 적중 시
        if (predictSmallEyePlayer == EtcResult.Result.RED)
        {
            // The small road has its own sprite pair, and the P and B sprites are updated
            // independently.
            SmallEyeForecastMarkerP.GetComponent<UISprite>().spriteName = SmallEyeCorrect;
        }
        if (predictSmallEyeBanker == EtcResult.Result.RED)
        {
            SmallEyeForecastMarkerB.GetComponent<UISprite>().spriteName = SmallEyeCorrect;
        }

        // 예측 미적중 시
        if (predictSmallEyePlayer == EtcResult.Result.BLUE)
        {
            SmallEyeForecastMarkerP.GetComponent<UISprite>().spriteName = SmallEyeIncorrect;
        }
        if (predictSmallEyeBanker == EtcResult.Result.BLUE)
        {
            SmallEyeForecastMarkerB.GetComponent<UISprite>().spriteName = SmallEyeIncorrect;
        }

        // 예측 안할 시
        if (predictSmallEyePlayer == EtcResult.Result.NON)
        {
            SmallEyeForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        }
        if (predictSmallEyeBanker == EtcResult.Result.NON)
        {
            SmallEyeForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
        }

        // 예측 적중 시
        if (predictCockroachPlayer == EtcResult.Result.RED)
        {
            // CockroachCorrect and CockroachIncorrect hold the same sprite names that
            // CockpoachPigMarker uses for its red and blue marks.
            CockroachForecastMarkerP.GetComponent<UISprite>().spriteName = CockroachCorrect;
        }
        if (predictCockroachBanker == EtcResult.Result.RED)
        {
            CockroachForecastMarkerB.GetComponent<UISprite>().spriteName = CockroachCorrect;
        }

        // 예측 미적중 시
        if (predictCockroachPlayer == EtcResult.Result.BLUE)
        {
            CockroachForecastMarkerP.GetComponent<UISprite>().spriteName = CockroachIncorrect;
        }
        if (predictCockroachBanker == EtcResult.Result.BLUE)
        {
            CockroachForecastMarkerB.GetComponent<UISprite>().spriteName = CockroachIncorrect;
        }

        // 예측 안할 시
        if (predictCockroachPlayer == EtcResult.Result.NON)
        {
            CockroachForecastMarkerP.GetComponent<UISprite>().spriteName = NullSprite;
        }
        if (predictCockroachBanker == EtcResult.Result.NON)
        {
            CockroachForecastMarkerB.GetComponent<UISprite>().spriteName = NullSprite;
        }
    }

}
