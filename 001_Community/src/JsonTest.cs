/*
 * Serializes the inspector-filled betGroups, chipInfos, enterTable and gameResult to JSON with
 * LitJson's JsonMapper.ToJson and logs each string in Start; betGroup and chipInfo are never
 * serialized.
 */
using UnityEngine;
using Baccarat;
using LitJson;

public class JsonTest : MonoBehaviour {

    public TableBetGroupInfomation[] betGroups;
    public ChipInfomation[] chipInfos;
    public EnterTableInfo enterTable;
    public BaccaratGameResult gameResult;
    public TableBetGroupInfomation betGroup;
    public ChipInfomation chipInfo;

    // Use this for initialization
    void Start ()
    {
        string json = JsonMapper.ToJson(betGroups);
        BriredorDebug.Log(json);
        json = JsonMapper.ToJson(chipInfos);
        BriredorDebug.Log(json);
        json = JsonMapper.ToJson(enterTable);
        BriredorDebug.Log(json);
        json = JsonMapper.ToJson(gameResult);
        BriredorDebug.Log(json);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
