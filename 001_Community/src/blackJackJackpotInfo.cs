using System;

/// <summary>
/// 테이블 정보 관리하기 위한 클래스.
/// </summary>
[Serializable]
public class blackJackJackpotInfo
{
    /// <summary>
    /// 테이블레벨.
    /// </summary>
    public int betGroup;

    /// <summary>
    /// 저장되는 jackpot 금액.
    /// </summary>
    public double jackpot;
}
