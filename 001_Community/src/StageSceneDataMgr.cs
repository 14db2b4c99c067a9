/*
 * Holds scene references for the slot stage and hands them out through getters. It also turns spin
 * and double-up button presses into messages sent by method name to the SlotGameManager object.
 */
using UnityEngine;

public class StageSceneDataMgr : MonoBehaviour {

	public GameObject m_SlotGameManager;
	GameObject m_goUnderFreeSpin;

	UISprite mSpinNum10;
	UISprite mSpinNum01;

	public GameObject m_SpinBtn;
	public GameObject m_DoubleUpBtn;

	public RoulettePanel m_RoulettePanel;

	public GameObject m_ExtraWild;
	public GameObject m_FrameBG;

	public void StageSceneDataInit()
	{
	}

	public GameObject GetSpinBtn()
	{
		return m_SpinBtn;
	}

	public GameObject GetExtraWild()
	{
		return m_ExtraWild;
	}

	public GameObject GetFrameBG()
	{
		return m_FrameBG;
	}

	public void GetFreeSpinStartDlg()
	{
	}

	public void GetFreeSpinResultDlg()
	{
	}

	public RoulettePanel GetRoulettePanel()
	{
		return m_RoulettePanel;
	}

	public void SetDoubleUpButton( bool bShow )
	{
		m_DoubleUpBtn.SetActive( bShow );
	}

	public void TouchEvent_Spin()
	{
		// Manual spin presses are ignored while auto play is on.
		if( m_SlotGameManager.GetComponent<SlotGameManager>().mbAuto == false )
		{
			m_SlotGameManager.SendMessage( "OnClickSpinBtn" );
		}
	}

	public void TouchEvent_DoubleUp()
	{
		// The double-up button is hidden before the game switch is requested.
		SetDoubleUpButton( false );

		m_SlotGameManager.SendMessage( "ChangeDoubleUpGame" );
		BriredorDebug.Log( "두배올인 게임 시작" );
		// Pauses auto play through the singleton instance rather than through the
		// m_SlotGameManager reference used above.
		SlotGameManager.Instance.mbAutoPause = true;
	}
}
