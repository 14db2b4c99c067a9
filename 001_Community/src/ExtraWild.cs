/*
 * Plays a timed reveal of extra wild effects over five groups of three cells. Callers first call
 * ExtraWildInit to hide every effect and clear the grid, mark cells with SetExtraEffectShow, then
 * call StartExtraWild. StartExtraWild shows the first frame and schedules ShowExtraWild1. Each
 * step then schedules the next with Invoke after mfDelayTime, ending in ExtraWildClose. Each step
 * consumes its group's marked cells, lights the matching mExtraEffect entries and tells the
 * RouletteIconEffectManager on mRouletteIconEffect. With the default 1 second delay, steps run at
 * 1 to 5 seconds and the object hides at 6.
 */
using UnityEngine;

public class ExtraWild : MonoBehaviour {

    public GameObject mAudioSound;

	/// <summary>
	/// One cell effect per grid slot, addressed as group * 3 + cell, so 15 covers the 5 by 3 grid.
	/// </summary>
	public GameObject[] mExtraEffect = new GameObject[15];
	/// <summary>
	/// One frame effect per group; step k switches on frame k and may switch off frame k - 1.
	/// </summary>
	public GameObject[] mExtraRealEffect = new GameObject[5];

    public GameObject mRouletteIconEffect;

    /// <summary>
    /// Marks for cells still waiting to be shown, indexed [group, cell]; each step clears the marks
    /// it uses, so a cell shows once per run.
    /// </summary>
    private bool[,] m_bExtraEffectShow = new bool[5, 3];

	public bool mExtraWildUpdate;

    /// <summary>
    /// Delay in seconds between chained steps.
    /// </summary>
    public float mfDelayTime = 1.0f;  
	// Use this for initialization
	void Start () 
    {  
        // The AudioSpin component is fetched from this object on every play rather than being
        // cached.
        mAudioSound = AudioSpin.Instance.gameObject;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

	/// <summary>
	/// Must run before cells are marked, because it also clears the whole mark grid.
	/// </summary>
	public void ExtraWildInit()
	{ 
		foreach( GameObject effect in mExtraEffect )
			effect.SetActive( false );

		foreach( GameObject effect in mExtraRealEffect )
			effect.SetActive( false );

		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 3; ++j )
			{
				m_bExtraEffectShow[i, j] = false;
			}
		}
	}

    /// <summary>
    /// The first index picks the group (0 to 4) and the second the cell (0 to 2); values outside
    /// those ranges throw IndexOutOfRangeException. For example, (2, 1) is lit by ShowExtraWild3 as
    /// mExtraEffect[7].
    /// </summary>
    public void SetExtraEffectShow( int nRow, int nColumn )
    { 
        m_bExtraEffectShow[nRow, nColumn] = true;
    }
	
    public void StartExtraWild()
    {
        // Start only runs once the object is active, and this method activates it below, so the
        // cached reference may still be empty here.
        if( mAudioSound == null)
            mAudioSound = AudioSpin.Instance.gameObject;

        mAudioSound.GetComponent<AudioSpin>().PlayExtraFrameIconSound();
		mExtraWildUpdate = true;
		this.gameObject.SetActive( true );

        mExtraRealEffect[0].SetActive(true);
        // Invoke resolves the method by its name string, so renaming a step method silently breaks
        // the chain.
        Invoke("ShowExtraWild1", mfDelayTime);
    }

    public void ShowExtraWild1()
    {
        mAudioSound.GetComponent<AudioSpin>().PlayExtraFrameIconSound();
        mExtraRealEffect[1].SetActive(true);

        // Tracks whether any cell of group 0 was marked; this decides whether frame 0 stays lit.
        bool bShow = false;
        for (int i = 0; i < 3; ++i)
        {
            if (m_bExtraEffectShow[0, i] == true)
            {
                m_bExtraEffectShow[0, i] = false;

                // Group 0 maps to manager indices 0 to 2, the same indices used in mExtraEffect.
                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetDirectIconEffect(i, 300);

                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetEffectShow(i, true);
                mExtraEffect[i].SetActive(true);
                bShow = true;
            }
        }
        
        // A group with no marked cells has its frame switched off; otherwise the icon sound plays
        // once for the whole group, not once per cell.
        if (!bShow)
            mExtraRealEffect[0].SetActive(false);
        else
            mAudioSound.GetComponent<AudioSpin>().PlayExtraIconSound();

        Invoke("ShowExtraWild2", mfDelayTime);
    }

    public void ShowExtraWild2()
    {
        mAudioSound.GetComponent<AudioSpin>().PlayExtraFrameIconSound();
        mExtraRealEffect[2].SetActive(true);

        bool bShow = false;
        for (int i = 0; i < 3; ++i)
        {
            if (m_bExtraEffectShow[1, i] == true)
            {
                m_bExtraEffectShow[1, i] = false;
                // Group 1 is offset by 3, so cell 0 becomes index 3.
                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetDirectIconEffect(i + 3, 300);

                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetEffectShow(i + 3, true);
                mExtraEffect[i + 3].SetActive(true);
                bShow = true;
            }
        }

        if (!bShow)
            mExtraRealEffect[1].SetActive(false);
        else
            mAudioSound.GetComponent<AudioSpin>().PlayExtraIconSound();

        Invoke("ShowExtraWild3", mfDelayTime);
    }

    public void ShowExtraWild3()
    {
        mAudioSound.GetComponent<AudioSpin>().PlayExtraFrameIconSound();
        mExtraRealEffect[3].SetActive(true);

        bool bShow = false;
        for (int i = 0; i < 3; ++i)
        {
            if (m_bExtraEffectShow[2, i] == true)
            {
                m_bExtraEffectShow[2, i] = false;
                // Group 2 is offset by 6.
                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetDirectIconEffect(i + 6, 300);

                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetEffectShow(i + 6, true);
                mExtraEffect[i + 6].SetActive(true);
                bShow = true;
            }
        }

        if (!bShow)
            mExtraRealEffect[2].SetActive(false);
        else
            mAudioSound.GetComponent<AudioSpin>().PlayExtraIconSound();

        Invoke("ShowExtraWild4", mfDelayTime);
    }

    public void ShowExtraWild4()
    {
        mAudioSound.GetComponent<AudioSpin>().PlayExtraFrameIconSound();
        mExtraRealEffect[4].SetActive(true);

        bool bShow = false;
        for (int i = 0; i < 3; ++i)
        {
            if (m_bExtraEffectShow[3, i] == true)
            {
                m_bExtraEffectShow[3, i] = false;
                // Group 3 is offset by 9.
                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetDirectIconEffect(i + 9, 300);

                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetEffectShow(i + 9, true);
                mExtraEffect[i + 9].SetActive(true);
                bShow = true;
            }
        }

        if (!bShow)
            mExtraRealEffect[3].SetActive(false);
        else
            mAudioSound.GetComponent<AudioSpin>().PlayExtraIconSound();

        Invoke("ShowExtraWild5", mfDelayTime);
    }

    public void ShowExtraWild5()
    {
        // The last step opens no new frame and plays no frame sound; it only resolves group 4 at
        // offset 12 and frame 4.
        bool bShow = false;
        for (int i = 0; i < 3; ++i)
        {
            if (m_bExtraEffectShow[4, i] == true)
            {
                m_bExtraEffectShow[4, i] = false;
                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetDirectIconEffect(i + 12, 300);

                mRouletteIconEffect.GetComponent<RouletteIconEffectManager>().SetEffectShow(i + 12, true);
                mExtraEffect[i + 12].SetActive(true);
                bShow = true;
            }
        }

        if (!bShow)
            mExtraRealEffect[4].SetActive(false);
        else
            mAudioSound.GetComponent<AudioSpin>().PlayExtraIconSound();

        Invoke("ExtraWildClose", mfDelayTime);
    }

    public void ExtraWildClose()
    {
        // The final step of the chain; a new run needs ExtraWildInit and StartExtraWild again.
        this.gameObject.SetActive(false);
    }
}
