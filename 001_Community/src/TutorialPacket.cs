/// <summary>
/// A serializable tutorial reply carrying a point value and milege.
/// </summary>
[System.Serializable]
public class TutorialPacket : DataBase
{
	public int point;
	public double milege;
}
