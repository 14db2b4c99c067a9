/*
 * Shows a bankrupt bonus popup with a profile picture loaded from a URL, claims the bonus and then
 * closes itself. Show starts the picture download and writes the reward. OnGetBonus asks DBManager
 * for the bonus, reports it to AppsFlyer and Facebook, and starts CheckHide with the returned
 * balance and reward. CheckHide plays the effect, disables the thanks button and updates the top
 * view coins (and the slot's money in slot games). It then destroys the popup after two seconds.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;

public class BankruptBonusPopup : MonoBehaviour {

    [SerializeField]
    private UILabel labelReward;
    [SerializeField]
    private UITexture textureImage;
    [SerializeField]
    private GameObject effectBonus;
    [SerializeField]
    private UIButton btnThanks;
    

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// reward = 특별보상 금액, imgUrl = facebook picture url
    /// </summary>
    public void Show(double reward, string imgUrl)
    {
        FBProfileDownLoader.Instance.GetFBProfile((fb) =>
        {
            textureImage.mainTexture = fb.FBProfileTexture;
        }, imgUrl);

        labelReward.text = reward.ToString();
    }

    public void Hide()
    {
        Destroy(this.gameObject);
    }

    public void OnGetBonus()
    {
        DBManager.Instance.BankruptBonus((cb) =>
        {
            AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inslot_bankrupt_bonus, cb.bankrupt.reward.ToString());
            var facebookDic = new Dictionary<string, object>();
            FB.LogAppEvent(FBAppEventCode.inslot_bankrupt_bonus, null, facebookDic);

            object[] parms = { cb.bankrupt.balance, cb.bankrupt.reward };
            // StartCoroutine by name passes only one argument, so balance and reward travel boxed
            // in an array. They must stay doubles, or the unboxing casts in CheckHide throw.
            StartCoroutine("CheckHide", parms);
        });
    }

    IEnumerator CheckHide(object[] parms)
    {
        effectBonus.SetActive(true);
        // The button is disabled so the bonus cannot be claimed again during the two-second wait.
        btnThanks.isEnabled = false;

        double balance = (double)parms[0];
        double reward = (double)parms[1];

        CommonManager.Instance.m_TopView.SetMyCoin(balance, reward);

        if (GlobalVariables.gameType == GamePlayType.Slot)
        {
            SlotGameController.userMoney = balance;
        }

        yield return new WaitForSeconds(2.0f);

        Hide();
    }
}
