/*
 * Handles the result-share button. A touch disables it, fetches share data, then posts a feed with
 * that data; the button is turned back on by the completion callback or when the object is
 * disabled.
 */
using UnityEngine;

public class MiniGame4Result : MonoBehaviour {

    [SerializeField]
    private UIButton btnResultShare = null;

    public Transform mTotImageNum;
    public UILabel mCalcText;

    public void StageStart() 
    {

    }

    void OnDisable()
    {
        this.btnResultShare.isEnabled = true;
    }

    public void TouchEvent_ResultShare()
    {
        btnResultShare.isEnabled = false;

        DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>(delegate(SharePostInfoPacket packet) {
            FBSharePost.Instance.Feed(FBFeed.slots_bonusgame, packet.link, packet.url, OnFBResultShareComplete,
                                        packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
        }, 3, 0);
    }

    void OnFBResultShareComplete (string result)
    {
        btnResultShare.isEnabled = true;
    }

} 
