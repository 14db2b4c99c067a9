using System.Runtime.Serialization.Json;

public class bonusgameInfo
{
    /// <summary>
    /// Ids are expected to run 1 to N in array order, because board labels read keys i+1.
    /// </summary>
    public int id;              // 위치 id   
    public int score;           // 위치의 배수	
}
