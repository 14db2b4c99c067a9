/*
 * Shows the model's name and money in two labels. Start registers this as the controller's view,
 * takes the controller's model and assigns its two actions, replacing any handlers already there;
 * each handler then copies the current value into its label.
 */
using UnityEngine;

public class MVCView : MonoBehaviour
{
    private MVCModel model;
    private MVCController controller;
    public UILabel userNameLabel;
    public UILabel userMoneyLabel;

    void Start()
    {
        MVCController.Instace.View = this;
        model = MVCController.Instace.Model;
        model.SetUserNameAction = OnSetUserName;
        model.SetUserMoneyAction = OnSetUserMoney;
    }

    public void OnSetUserName()
    {
        BriredorDebug.Log("OnSetUserName");

        // 2. 액션을 따로 정의하여 설정
        userNameLabel.text = model.UserName.ToString();
    }

    public void OnSetUserMoney()
    {
        BriredorDebug.Log("OnSetUserMoney");

        // 2. 액션을 따로 정의하여 설정
        userMoneyLabel.text = model.UserMoney.ToString();
    }
}
