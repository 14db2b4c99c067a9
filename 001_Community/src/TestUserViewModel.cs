/*
 * Each setter compares, stores, then, when a subscriber exists, passes "UserName" or "UserMoney"
 * to PropertyChanged. Because the comparison comes first, assigning the current value, such as a
 * null name over the initial null or 0 money, raises nothing.
 */
using UnityEngine;
using System;

public class TestUserViewModel
{
    public Action<string> PropertyChanged;

    private string userName;
    private int userMoney;

    public string UserName
    {
        get
        {
            return userName;
        }
        set
        {
            if (value != userName)
            {
                userName = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged("UserName");
                }
            }
        }
    }

    public int UserMoney
    {
        get
        {
            return userMoney;
        }
        set
        {
            if (value != userMoney)
            {
                userMoney = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged("UserMoney");
                }
            }
        }
    }
}
