/*
 * Logs 123456879 through the N0 to N5 formats, which add group separators and zero to five
 * decimals, e.g. N2 gives 123,456,879.00 under a comma-grouping culture; OnCallback logs a
 * DataBase reply's result_code and result_message.
 */
using UnityEngine;

public class NewDBManagerTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        double value = 123456879;

        BriredorDebug.Log(value.ToString("N0"));
        BriredorDebug.Log(value.ToString("N1"));
        BriredorDebug.Log(value.ToString("N2"));
        BriredorDebug.Log(value.ToString("N3"));
        BriredorDebug.Log(value.ToString("N4"));
        BriredorDebug.Log(value.ToString("N5"));
    }

    public void OnCallback(DataBase data)
    {
        BriredorDebug.Log(data.result_code);
        BriredorDebug.Log(data.result_message);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
