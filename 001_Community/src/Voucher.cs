/// <summary>
/// Voucher purchase data: id, price, buyer's name and email.
/// </summary>
[System.Serializable]
public class Voucher
{
	public string voucher_id;
	public string price;
	public string first_name;
	public string last_name;
	public string user_email;
}
