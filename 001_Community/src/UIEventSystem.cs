/*
 * Awake stores this component in the static Instance, latest wins, and logs 12.127f formatted with
 * #.##, which rounds to 12.13; targetList maps names to UIEventView components.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEventSystem : MonoBehaviour {

    public Dictionary<string, UIEventView> targetList = new Dictionary<string, UIEventView>();

    public static UIEventSystem Instance = null;

    void Awake()
    {
        Instance = this;

        float floatValue = 12.127f;

        BriredorDebug.Log(floatValue.ToString("#.##"));
    }
}

public class UIEventView : MonoBehaviour
{
}
