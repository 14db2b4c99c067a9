/*
 * Data holders for a bankrupt bonus result: balance and reward, plus a result code and message.
 */
using UnityEngine;

public class BankruptBonusPacket
{
    public double balance;
    public double reward;
}

public class BankruptBonusData
{
    public BankruptBonusPacket bankrupt;
    public int result_code;
    public string result_message;
}
