using UnityEngine;

/// <summary>
/// 테이블 정보 보여주기.
/// </summary>
public class blackJackEnterTableInfo : MonoBehaviour
{
    /// <summary>
    /// 테이블레벨.
    /// </summary>
    public int betGroup;

    /// <summary>
    /// The tablenum.
    /// </summary>
    public string tablenum;

    /// <summary>
    /// The max bet.
    /// </summary>
    public double maxBet;

    /// <summary>
    /// The minimum bet.
    /// </summary>
    public double minBet;
}
