/*
 * Runs the free-spin result dialog: SetUp shows the earned total, PlaySound plays the
 * congratulation sound once per round, and closing raises the end-of-free-spin event, clears the
 * counters and hides the dialog. StartFbShare may post a feed entry first, but only when the share
 * toggle is on and publish permission exists. Without that permission, Start turns the toggle off
 * and disables it.
 */
using UnityEngine;

public class FreeSpinDlg : MonoBehaviour {

	public Transform mEarnedMoneyText;
    [System.NonSerialized]
	public int mFreeSpinCount = 0;
	[System.NonSerialized]
	public double mEarnedMoney = 0;
	[System.NonSerialized]
	public bool mShow = false;
	
	public UILabel ResultTotalFreeSpinMoneyLabel;
	private NewDigitalNumber nScript;

    public AudioSource ResultSound;
    private bool bPlay;

	private GameObject mSpinCount = null;

	public GameObject m_ShareCheck;

	[SerializeField]
	private UIButton btnFreeSpinShare;

	private bool isShareFB = true;

	// Use this for initialization
	void Start ()
	{
		// The spinScore child is looked up once; when it is missing, this is only logged.
		if (null == mSpinCount)
		{
			Transform tsCount = base.gameObject.transform.FindChild("spinScore");
			if (null != tsCount)
			{
				mSpinCount = tsCount.gameObject;
			}
			else
			{
				BriredorDebug.Log("spin_count is null!");
			}
        }

		// 로그인 시 FB 권한을 확인해서 권한이 없을 경우 
		// 체크 창을 off 시킨다.
		if(!GlobalVariables.hasPermissionFB_publish_actions)
		{
			base.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = false;
			base.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = false;
		}else
		{
			base.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = true;
			base.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = true;
			isShareFB = true;
		}
    }

	void Update()
	{

	}

	void onEnable()
	{

	}

	void OnDisable()
	{

	}

	public void SetUp()
	{
		mShow = true;

		// N0 prints whole numbers with group separators, so 1234567.6 shows as 1,234,568 under an
		// en-US culture.
		ResultTotalFreeSpinMoneyLabel.text = mEarnedMoney.ToString("N0");
	}

	public void Clear()
	{
		mShow = false;
		mEarnedMoney = 0;
		mFreeSpinCount = 0;
		bPlay = false;
	}

    public void PlaySound()
    {
        // bPlay is reset only in Clear, so the sound can play again only after the dialog closes.
        if (bPlay == false)
        {
            SoundManager.PlayCappedSFX("Slot_Free_Spin_Cong_Sound", "Slot_Button");
            bPlay = true;
        }
    }

	public void TouchEvent_Close()
	{
        SoundManager.PlayCappedSFX("Slot_Free_Spin_Collect_Button", "Slot_Button");
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[]{FreeSpinType.EndFreeSpinGame});
		// Clear runs after the event and before deactivation, so the next SetUp starts from zeroed
		// counters.
		Clear();
		gameObject.SetActive(false);
	}

	public void StartFbShare()
	{
		if(isShareFB && GlobalVariables.hasPermissionFB_publish_actions)
		{
			DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>(delegate(SharePostInfoPacket packet)
				{
					FBSharePost.Instance.Feed(FBFeed.slots_freespin, packet.link, packet.url, (result) => OnFBFreeSpinShareComplete(result), packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
				}, 4);
		}
		// The dialog closes right after the share request is issued, whatever that request
		// returns.
		TouchEvent_Close();
	}

	public void SharFBToggle()
	{
		isShareFB = !isShareFB;
	}
	
	private void OnFBFreeSpinShareComplete(string result)
	{
		AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.share_post_total, 
			AppsFlyerEventCode.share_post_freespin);
	}
}
