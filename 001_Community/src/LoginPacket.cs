/// <summary>
/// Login reply: debug and tutorial values, the server time, the blackjack server address and the
/// daily event entries.
/// </summary>
[System.Serializable]
public class LoginPacket : DataBase
{
	public int debug;
	public int tutorial;
	public double server_time;
	public string blackjack_ip;
	public DailyEvent[] daily_event;

	[System.Serializable]
	public class DailyEvent
	{
		public int daily_stamp;
		public int daily_spin;
		public int daily_spin_cash;
	}
}
