using System.Runtime.Serialization.Json;

public class MiniGamePacket
{
    public int[] dice;				// 주사위(2개, 한자리수 숫자)
    public int id;					// 위치 id
    public int score;				// 추가 배수
    /// <summary>
    /// Rolls used so far. Remaining rolls are max_step minus this value.
    /// </summary>
    public int step;				// 결과 횟수
    public bool game_over;
}
