/*
 * Keeps the most recently awoken instance in a static field so other code can enable or disable
 * the stand button.
 */
using UnityEngine;

public class BlackjackTopUiController : MonoBehaviour {
    public static BlackjackTopUiController Instance;

    public UIButton btnStand;

    void Awake()
    {
        Instance = this;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void ShowStandButton(bool isShow)
    {
        btnStand.isEnabled = isShow;
    }
}
