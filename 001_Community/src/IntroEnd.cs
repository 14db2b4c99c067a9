/*
 * Tracks activation: isIntroEnd becomes true when this object is disabled and false when enabled.
 */
using UnityEngine;

public class IntroEnd : MonoBehaviour {
    public bool isIntroEnd;
    public BonusGame1Manager bonusgameManager;

    void Start () 
    {
	    
    }

    void OnDisable()
    {
        this.isIntroEnd = true;
    }

    void OnEnable()
    {
        this.isIntroEnd = false;
    }
    
}
