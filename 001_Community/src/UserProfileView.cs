/*
 * Shows a user's chip balance and picture; the balance is kept in userMoney, and every change
 * rewrites the label through ChipUtils.
 */
using UnityEngine;

public class UserProfileView : MonoBehaviour {
    public UILabel userNameUILabel;
    public UISprite userPictureUISprite;
    public UILabel userMoneyLabel;

    public string defaultUserName;
    public string defaultPictureSpriteName;
    /// <summary>
    /// Default balance, which Awake shows because Clear re-applies the current value.
    /// </summary>
    public double userMoney = 1000000;

    public void Awake()
    {
        Clear();
    }
    
    public void Clear()
    {
        SetMoney(userMoney);
        // Passing null always takes the default branch, so the sprite gets
        // defaultPictureSpriteName, or null when that name is empty.
        SetUserPicture(null);
    }

    public void SetUserName(string userName)
    {
    }
    
    public void SetMoney(double money)
    {
        // With no label assigned, the balance field is left unchanged too.
        if( null != userMoneyLabel )
        {
            userMoneyLabel.text = string.Empty;
            userMoney = money;
            userMoneyLabel.text = ChipUtils.ChipToString(userMoney);
        }
    }

    public void IncreaseMoney(double money)
    {
        if( null != userMoneyLabel )
        {
            userMoney += money;
            userMoneyLabel.text = ChipUtils.ChipToString(userMoney);
        }
    }

    public void DecreaseMoney(double money)
    {
        if( null != userMoneyLabel )
        {
            // Example: 1000000 minus 2500 leaves 997500; the result is not checked against zero.
            userMoney -= money;
            userMoneyLabel.text = ChipUtils.ChipToString(userMoney);
        }
    }

    private void SetUserPicture(string userPictureURL)
    {
        if( null != userPictureUISprite && string.IsNullOrEmpty(userPictureURL) )
        {
            if( false == string.IsNullOrEmpty(defaultPictureSpriteName) )
            {
                userPictureUISprite.spriteName = defaultPictureSpriteName;
            }
            else
            {
                userPictureUISprite.spriteName = null;
            }
        }
        else
        {
        }
    }
}
