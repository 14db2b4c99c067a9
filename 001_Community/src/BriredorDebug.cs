/*
 * A logging facade whose Log, LogError and LogWarning overloads all have empty bodies, so calls to
 * them produce no output. SendLogToServer looks up the current Android activity once, caches it in
 * _activity, and calls its getDeviceData method with the log text.
 */
using UnityEngine;

public class BriredorDebug
{
    static UnityEngine.AndroidJavaObject _activity;

    public static void Log(object Message)
    {
    }
    public static void Log(object Message, Object context)
    {
    }

    public static void LogError(object Message)
    {
    }

    public static void LogError(object Message, Object context)
    {
    }

    public static void LogWarning(object Message)
    {
    }

    public static void LogWarning(object Message, Object context)
    {
    }

    static void SendLogToServer(string log)
    {
        if (_activity == null)
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        _activity.Call("getDeviceData", log);
    }
}
