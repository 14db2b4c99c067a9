/*
 * Closes the steps of an in-game tutorial. Close_Tutorial and Close_Slot hide one panel and show
 * the next selection object; Close_StartMall2 and Close_SpinTutorial ask DBManager to record
 * progress and, in its callback, set GlobalVariables.loginPacket.tutorial and update the top view,
 * popups or app events.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Facebook.Unity;
public class TutorialScript : MonoBehaviour
{
    public GameObject main;
    public GameObject starmall1;//크레딧 상점 튜토리얼
    public GameObject starmall2;
    public GameObject slot;
    public GameObject main_select;
    public GameObject slot_select;
    public GameObject spin_select;
    static Action<DataBase> tj;
    public void Close_Tutorial()
    {

        main.SetActive(false);
        main_select.SetActive(true);


    }

    public void Close_StarMall1()
    {
        starmall1.SetActive(false);


    }

    public void Close_Slot()
    {

        slot.SetActive(false);

        spin_select.SetActive(true);


    }


    public void Close_StartMall2()
    {
        DBManager.Instance.CheckTutorial<TutorialPacket>((TutorialPacket packet) =>
        {
            // A nonzero point starts the reward path: star points update in the top view, then
            // StarPointAni shows the effect and destroys this object 2.1 seconds later; zero shows
            // an error popup and destroys it at once, and both paths set tutorial to 11.
            if (packet.point != 0)
            {
                CommonManager.Instance.m_TopView.SetStarPoint(packet.point, (float)packet.milege, 1f);
                GlobalVariables.loginPacket.tutorial = 11;
                StartCoroutine(StarPointAni(packet.point));
            }
            else
            {
                CommonManager.Instance.m_PopupView.ShowErrorPopupWithMessage("ALREADY GET TUTORIAL REWARD");
                GlobalVariables.loginPacket.tutorial = 11;
                Destroy(this.gameObject);
            }
        });
    }

    public void Close_SpinTutorial()
    {
        DBManager.Instance.CheckSpinTutorial<DataBase>((DataBase data) =>
        {
            GlobalVariables.loginPacket.tutorial = 10;

            var sendData = new Dictionary<string, object>();
           FB.LogAppEvent(FBAppEventCode.tutorial_bonus, parameters: sendData);
        });
    }

    IEnumerator StarPointAni(float Point)
    {
        gameObject.FindChildGameObject("Tuto_StarMall_step02/CollectEFF").SetActive(true);

        CommonManager.Instance.m_PopupView.starMallView.GetComponent<StarMall>().starPointLabel.text = Point.ToString("n0");

        yield return new WaitForSeconds(2.1f);

        Destroy(this.gameObject);
    }
}
