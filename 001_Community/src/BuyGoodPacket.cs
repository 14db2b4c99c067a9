// Stands in for the BuyGoodPacket of NetAdditionalClassSlot.cs (issue 8) until that file is in the
// build: delete this file then.
[System.Serializable]
public class BuyGoodPacket
{
	public int bigman_class;
	public double balance;
	public double total_coins;
	public double point;
	public int result_code;
	public string result_message;
}
