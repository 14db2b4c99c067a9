/*
 * Drives the choice screen shown before a bonus. The player taps one select button; the option at
 * m_SelectedData[0] is revealed on that button and the remaining options on the others. Either a
 * bonus-game loading screen or a 5 or 10 free-spin start follows. SetBonusSelectData must run
 * first to supply the options, and SetBonusGameSelect shows and resets the panel.
 * RecvBonusGamePlay keeps the parsed server result, which GameStart and GamePlay later pass on
 * with the bet.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Bonus manager.
/// </summary>
public class BonusGame1Manager : MonoBehaviour
{
	BonusGameController.BonusGameState m_State;
    public GameObject m_BonusGameSelect;
    public GameObject[] m_SelectButton;
    /// <summary>
    /// Sprite names saved by SelectButton before the buttons turn gray, so Initionalize can restore
    /// them.
    /// </summary>
    string[] m_ButtonName;
    public GameObject[] m_ScoreAni;
    public GameObject[] m_SelectText;

    /// <summary>
    /// Option labels, also used as child names under each m_SelectText entry; indexed by the
    /// 0-based values in m_SelectedData.
    /// </summary>
    string[] m_BonusSelectText = new string[] { "5Freespin", "10Freespin", "Bonusgame", "Bonusgame" };

	int m_SelectIdx = 0;

	/// <summary>
	/// 0-based option indices: entry 0 is the tapped button's result, and the rest go to the other
	/// buttons in order.
	/// </summary>
	int[] m_SelectedData;
	/// <summary>
	/// Allows one selection per showing of the panel; SetBonusGameSelect clears it.
	/// </summary>
	bool isClick = false;

	MiniGamePlayEntity playEntity;

	[System.NonSerialized]
	public double m_JackpotMoney;

	[System.NonSerialized]
	public double m_EarnedMoney;
	// Use this for initialization
	void Awake () {

		// Every slot starts null, which makes Initionalize stop before restoring anything until a
		// selection has been made.
		m_ButtonName = new string[m_SelectButton.Length];
		//뉴 사운드 매니저
		if(GameObject.Find("BonusGame01")!=null){
			SoundManager.PlayConnection("BonusGameBGM01",false);
		}else if(GameObject.Find("BonusGame02")!=null){
			SoundManager.PlayConnection("BonusGameBGM02",false);
		}else if(GameObject.Find("BonusGame03")!=null){
			SoundManager.PlayConnection("BonusGameBGM03",false);
		}else if(GameObject.Find("BonusGame04")!=null){
			SoundManager.PlayConnection("BonusGameBGM04",false);
		}else if(GameObject.Find("BonusGame05")!=null){
			SoundManager.PlayConnection("BonusGameBGM05",false);
		}else if(GameObject.Find("BonusGame06")!=null){
			SoundManager.PlayConnection("BonusGameBGM06",false);
		}else if(GameObject.Find("BonusGame07")!=null){
			SoundManager.PlayConnection("BonusGameBGM07",false);
		}else if(GameObject.Find("BonusGame08")!=null){
			SoundManager.PlayConnection("BonusGameBGM08",false);
		}else if(GameObject.Find("BonusGame09")!=null){
			SoundManager.PlayConnection("BonusGameBGM09",false);
		}else if(GameObject.Find("BonusGame10")!=null){
			SoundManager.PlayConnection("BonusGameBGM10",false);
		}
	}

	/// <summary>
	/// Initionalize this instance.
	/// 초기에 설정.
	/// </summary>
	public void Initionalize()
	{
        // Restores each button after a selection: original sprite, collider off, default man
        // shown, option labels and gray background hidden. If no names were saved, it returns at
        // the first button, so nothing is reset and AllButtonActivate is not scheduled. Otherwise
        // the colliders return after the last button's ManDefault/Body clip length.
        m_BonusGameSelect.GetComponent<Slot_DelayView>().m_Active = true;

		BriredorDebug.Log ("BonusGame >>>>>>>>> initionalize()");
		
        for (int i = 0; i < m_SelectButton.Length; i++)
        {
            if (m_ButtonName[i] == null)
            {
                return;
            }

            var sprite = m_SelectButton[i].FindChildGameObject("SelectBT");
            sprite.GetComponentInChildren<UISprite>().spriteName = m_ButtonName[i];
            sprite.GetComponent<BoxCollider>().enabled = false;

            m_ScoreAni[i].FindChildGameObject("ManDefault").SetActive(true);
            m_ScoreAni[i].FindChildGameObject("ManSelected").SetActive(false);

            // Hides every label named by an index in m_SelectedData, which covers all labels
            // SelectButton turned on.
            for (int j = 0; j < m_SelectedData.Length; j++)
            {
                m_SelectText[i].FindChildGameObject(m_BonusSelectText[m_SelectedData[j]]).SetActive(false);
            }
            m_ScoreAni[i].FindChildGameObject("NoselectBG").SetActive(false);
        }

        Invoke("AllButtonActivate", m_ScoreAni[m_SelectButton.Length - 1].FindChildGameObject("ManDefault/Body").GetComponent<Animation>().clip.length);
	}

    public void AllButtonActivate()
    {
        for (int i = 0; i < m_SelectButton.Length; i++)
        {
            var sprite = m_SelectButton[i].FindChildGameObject("SelectBT");
            sprite.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Server values are 1-based: 1 becomes 0 (5Freespin), 2 becomes 1 (10Freespin), and 3 or 4
    /// become a Bonusgame index.
    /// </summary>
    public void SetBonusSelectData(ArrayList data)
    {
        m_SelectedData = new int[data.Count];

        for (int i = 0; i < data.Count; i++)
        {
            m_SelectedData[i] = int.Parse(data[i].ToString()) - 1;
        }
    }

	public void SetBonusGameSelect()
	{
		BriredorDebug.Log ("Bonus Game Go!!!");
		m_BonusGameSelect.SetActive(true);

		isClick = false;
		
		Initionalize ();
	}



	/// <summary>
	/// Keeps the parsed result for GameStart and GamePlay, so this must run before them, then
	/// enables the first child button of the game rule object.
	/// </summary>
	public void RecvBonusGamePlay(string webText) {

		BriredorDebug.Log("webText :: " + webText);

		playEntity = new MiniGamePlayEntity(webText);
		playEntity.Parse();

		m_EarnedMoney = playEntity.EarnedMoney;

		BonusGameController.Instance.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled = true;
	}

	/// <summary>
	/// Stores the user bet on the result received earlier, asks the controller to set the rule, and
	/// restarts the music chosen by the loaded level name (01 to 09).
	/// </summary>
	public void GameStart(double bet)
    {
		 
		m_BonusGameSelect.SetActive (false);
		BriredorDebug.Log ("Start Mini Game! User bet is " + bet);

		playEntity.BetMoney = bet;
		BonusGameController.Instance.SetBonusGameRule();
		if(Application.loadedLevelName == "BonusGame01"){
			SoundManager.PlayConnection("BonusGameBGM01",false);
		}else if(Application.loadedLevelName == "BonusGame02"){
			SoundManager.PlayConnection("BonusGameBGM02",false);
		}else if(Application.loadedLevelName == "BonusGame03"){
			SoundManager.PlayConnection("BonusGameBGM03",false);
		}else if(Application.loadedLevelName == "BonusGame04"){
			SoundManager.PlayConnection("BonusGameBGM04",false);
		}else if(Application.loadedLevelName == "BonusGame05"){
			SoundManager.PlayConnection("BonusGameBGM05",false);
		}else if(Application.loadedLevelName == "BonusGame06"){
			SoundManager.PlayConnection("BonusGameBGM06",false);
		}else if(Application.loadedLevelName == "BonusGame07"){
			SoundManager.PlayConnection("BonusGameBGM07",false);
		}else if(Application.loadedLevelName == "BonusGame08"){
			SoundManager.PlayConnection("BonusGameBGM08",false);
		}else if(Application.loadedLevelName == "BonusGame09"){
			SoundManager.PlayConnection("BonusGameBGM09",false);
		}
	}

	/// <summary>
	/// Games the play.
	/// 
	/// </summary>
	void GamePlay()
	{
		// Reached from TouchEvent_Start; hands the stored result to the controller to start play.
		m_State = BonusGameController.BonusGameState.Play;

		BonusGameController.Instance.SetBonusGamePlay (playEntity);
	}


	/// <summary>  
	/// Games the result.
	/// </summary>
	void GameResult()
	{
		// Has the name used by the SendMessage in BonusGame1.GameOver; moves to the result state
		// and stops the music at once.
		m_State = BonusGameController.BonusGameState.Result;
	
		BonusGameController.Instance.SetBonusGameResult();

		SoundManager.StopMusicImmediately ();
	}


	/// <summary>
	/// Reveals all options at once, reading m_SelectIdx set by the touch handler. count is
	/// increased before use, so the other buttons take entries 1, 2, 3 in button order. Example:
	/// tapping button 2 of 4 gives button 0 entry 1, button 1 entry 2, button 2 entry 0 and button
	/// 3 entry 3, so m_SelectedData needs as many entries as there are buttons.
	/// </summary>
	void SelectButton(int index)
	{
		int count = 0;
		m_ButtonName = new string[m_SelectButton.Length];

		for (int i = 0; i < m_SelectButton.Length; i++)
		{
			var sprite = m_SelectButton[i].FindChildGameObject("SelectBT");
			m_ButtonName[i] = sprite.GetComponentInChildren<UISprite>().spriteName;
			sprite.GetComponentInChildren<UISprite>().spriteName = "SelectGrayBT";
			sprite.GetComponent<BoxCollider>().enabled = false;

			m_ScoreAni[i].FindChildGameObject("ManDefault").SetActive(false);
			m_ScoreAni[i].FindChildGameObject("ManSelected").SetActive(true);
			if (i == m_SelectIdx)
			{
				m_SelectText[i].FindChildGameObject(m_BonusSelectText[m_SelectedData[0]]).SetActive(true);
			}
			else
			{
				m_ScoreAni[i].FindChildGameObject("NoselectBG").SetActive(true);

				count++;//카운트 증가는 재선정할 데이터에 대한 체크.
				m_SelectText[i].FindChildGameObject(m_BonusSelectText[m_SelectedData[count]]).SetActive(true);
			}
		}

		// Indices 2 and 3 are the Bonusgame labels; 0 and 1 are free spins.
		if (m_SelectedData[0] == 2 || m_SelectedData[0] == 3)
		{
			StartCoroutine(BonusGameEffect());
			
		}
		else
		{
			StartCoroutine(BonusFreeSpin());
		}

	}

	IEnumerator BonusGameEffect()
	{		
		BriredorDebug.Log("ShowBonusEffect");	
		yield return new WaitForSeconds(5.0f);

	    LoadingUIController.Instance.ShowGameLoadingUI("SelectBonus", true);

	}

	/// <summary>
	/// After two seconds restores and hides the panel. After two more seconds it starts 5 free
	/// spins for option 0 and 10 otherwise, reports the count, raises the free-spin popup event and
	/// destroys this manager's object.
	/// </summary>
	IEnumerator BonusFreeSpin()
	{
		BriredorDebug.Log("BonusFreeSpin");
		yield return new WaitForSeconds(2.0f);
		Initionalize();
		m_BonusGameSelect.SetActive(false);
		yield return new WaitForSeconds(2.0f);

		SlotGameController.freeSpinCount = m_SelectedData[0] == 0 ? 5 : 10;
		AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.inslot_freespin_count, SlotGameController.freeSpinCount.ToString ());
		SlotGameController.freeSpining = true;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { FreeSpinType.StartFreeSpinPopupOpen, SlotGameController.freeSpinCount });
		Destroy(gameObject);
	}


	#region _BUTTON_EVENT
	/// <summary>
	/// Each of the four handlers accepts only the first tap after SetBonusGameSelect, records its
	/// button index, reveals the options and plays the confirm sound.
	/// </summary>
	public void TouchEvent_Bonus1()
    {
		if (isClick)
			return;
			
		isClick	= true;
		m_SelectIdx = 0;
        SelectButton(m_SelectIdx);

		SoundManager.PlayCappedSFX("Slot_Free_Spin_Confirm_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
    }

    public void TouchEvent_Bonus2()
    {
		if (isClick)
			return;

		isClick	= true;
		m_SelectIdx = 1;
        SelectButton(m_SelectIdx);
		
		SoundManager.PlayCappedSFX("Slot_Free_Spin_Confirm_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
    }

    public void TouchEvent_Bonus3()
    {
		if (isClick)
			return;
			
		isClick	= true;
		m_SelectIdx = 2;
        SelectButton(m_SelectIdx);
		
		SoundManager.PlayCappedSFX("Slot_Free_Spin_Confirm_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
    }

    public void TouchEvent_Bonus4()
    {
		if (isClick)
			return;
			
		isClick	= true;
		m_SelectIdx = 3;
        SelectButton(m_SelectIdx);
		
		SoundManager.PlayCappedSFX("Slot_Free_Spin_Confirm_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
    }

	public void TouchEvent_Start()
	{
		GamePlay ();

		SoundManager.PlayCappedSFX("Slot_Free_Spin_Confirm_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
	}
	#endregion
}
