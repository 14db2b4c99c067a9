/*
 * Logs 1,444,444,444.444 scaled to thousands, millions and billions with group separators,
 * truncated toward zero; the millions line gives 1,444.
 */
using UnityEngine;

public class JackpotTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        double money = 1444444444.444;
        string comma = string.Empty;

        comma = ((long)(money * 1E-03)).ToString("N0");
        BriredorDebug.Log(comma);

        comma = ((long)(money * 1E-06)).ToString("N0");
        BriredorDebug.Log(comma);

        comma = ((long)(money * 1E-09)).ToString("N0");
        BriredorDebug.Log(comma);
	}
}
