[System.Serializable]
public class PririlinUserInfo : DataBase
{
	public string useruid;
	public string userid;
	public double balance;
	public int level;
	public double exp;
	public int point;
	public float mileage;
	public float max_mileage;
	public double time_bonus;
	public int rate_us;
	public int new_mail_cnt;
	public double server_time;
	public int bigman_class;
	public int big_sale;
	public float hot_deal_timer;
}
