/// <summary>
/// A voucher purchase reply with serial code, expiry and remaining points.
/// </summary>
[System.Serializable]
public class VoucherBuyResult : DataBase
{
	public string voucher_id;
	public string starmall_price;
	public string serial_code;
	public string use_end_date;
	public double remain_point;
}
