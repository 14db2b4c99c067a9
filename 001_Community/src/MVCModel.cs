/*
 * Stores a user name and money. SetUserName and SetUserMoney store the value and then call the
 * matching Action, which MVCView assigns in Start; the properties and Init change the fields
 * without any notification.
 */
using UnityEngine;
using System;

public class MVCModel : IMVCModel
{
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
            userName = value;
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
            userMoney = value;
        }
    }

    public void Init()
    {
        userName = string.Empty;
        userMoney = 0;
    }

    public Action SetUserNameAction;
    public Action SetUserMoneyAction;

    public void SetUserName(string name)
    {
        userName = name;
        SetUserNameAction();
    }

    public void SetUserMoney(int money)
    {
        userMoney = money;
        SetUserMoneyAction();
    }
}
