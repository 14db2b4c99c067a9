/// <summary>
/// One star mall voucher entry as serialized data; price, status flags and dates are all kept as
/// strings, with only the index numeric.
/// </summary>
[System.Serializable]
public class StarMallListItem
{
	public int index;
	public string voucher_id;
	public string voucher_name;
	public string used_place;
	public string starmall_price;
	public string representation_image;
	public string featured;
	public string popular;
	public string soldout;
	public string used;
	public string refunded;
	public string voucher_info;
	public string voucher_redeem;
	public string voucher_condition;
	public string status;
	public string serial_code;
	public string use_end_date;
}
