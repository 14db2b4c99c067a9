using UnityEngine;

/// <summary>
/// Asset 교체시 마다 StageEnum 값 세팅 해줘야함.
/// </summary>
public class SlotStageEnum : MonoBehaviour
{
    /// <summary>
    /// Must be set again whenever the stage asset is replaced, together with slotStage.
    /// </summary>
    public int assetIndexNum = 0;
    public StageEnum slotStage = StageEnum.None;
}
