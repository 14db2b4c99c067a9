/*
 * Carries a win amount, kept as a string, set through the constructor.
 */
using UnityEngine;

public class ConnectResultData
{
	public string winMoney;
	
	public ConnectResultData(string _winMoney)
	{
		winMoney = _winMoney;
	}
}
