/*
 * Singleton handlers for the top bar. Releasing Backspace or Escape acts like the lobby button and
 * loads MainScene synchronously. The shop buttons send ShowStarMall, ShowCoinShop or HideCoinShop
 * by name to the CommonPopupView on CommonManager's popup view.
 */
using UnityEngine;

public class Slot_TopUIManager : MonoBehaviour
{
    public static Slot_TopUIManager Instance = null;

    public GameObject m_StartPoint;
    public Transform m_MyBalance;
    public GameObject[] m_Button;

    void Awake()
    {
        Instance = this;
    }
	void Update ()
    {
        // Back button 이벤트 추가 (New Inspector)
        if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp(KeyCode.Escape))
        {
            TouchEvent_GoToLobby();
        }
	}

    public void TouchEvent_ShowStarMall()
    {
        // SendMessage calls the named method on every MonoBehaviour of the popup view's
        // GameObject.
        CommonManager.Instance.m_PopupView.GetComponent<CommonPopupView>().SendMessage("ShowStarMall");
    }
    public void TouchEvent_ShowCoinShop()
    {
        CommonManager.Instance.m_PopupView.GetComponent<CommonPopupView>().SendMessage("ShowCoinShop");
    }

    public void TouchEvent_HideCoinShop()
    {
        CommonManager.Instance.m_PopupView.GetComponent<CommonPopupView>().SendMessage("HideCoinShop");
    }

    public void TouchEvent_GoToLobby()
    {
        Application.LoadLevel("MainScene");
    }
        
}
