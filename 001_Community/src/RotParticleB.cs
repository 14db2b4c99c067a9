/*
 * Shows and hides per-position particle effects held in three arrays. Showing any child first
 * activates this object, because a child cannot appear under an inactive parent. Hiding clears a
 * child's particles before deactivating it. Near-miss effects are indexed by position minus two,
 * and their audio follows the sound-effect mute setting. Each per-position method catches and logs
 * exceptions, including out-of-range positions.
 */
using UnityEngine;

public class RotParticleB : MonoBehaviour 
{
    /// <summary>
    /// Tracks the active state set through SetShow. The child methods read it to decide whether to
    /// activate this object.
    /// </summary>
    public bool mShow = false;
    /// <summary>
    /// Effect roots indexed by position; an empty slot is logged and skipped.
    /// </summary>
    public Transform[] mArEffect = new Transform[3];
    public Transform[] mNearMissEffect = new Transform[3];
    public Transform[] mScatterEffect = new Transform[5];
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    /// <summary>
    /// Positions 0–4 are cleared in the first two arrays. Near-miss positions 2–4 map to array
    /// slots 0–2. Positions past an array's length are caught and logged inside each call, and this
    /// object itself stays active.
    /// </summary>
    public void StageClear()
    {
        for (int i = 0; i < 5; i++)
        {
            SetEffectShow(i, false);
            SetEffectScatterShow(i, false);
        }

        for (int i = 2; i < 5; i++)
        {
            SetNearMissShow(i, false);
        }
    }

    public void SetShow(bool bShow)
    {
        mShow = bShow;
        this.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Same effect as SetShow; the overload with a position controls a single child.
    /// </summary>
    public void SetNearMissShow(bool bShow)
    {
        mShow = bShow;
        this.gameObject.SetActive(bShow);
    }

    public void SetEffectScatterShow(int nPos, bool bChildShow)
    {
        if( bChildShow == true && mShow == false ) 
        {
            SetShow(true);
        }

        try
        {
            if (mScatterEffect[nPos] != null)
            {
                if (bChildShow == false)
                {
                    // Particles are cleared while the object is still active, so old particles do
                    // not reappear when it is shown again.
                    ParticleSystem[] nPraticleSys = mScatterEffect[nPos].gameObject.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem sys in nPraticleSys)
                    {
                        sys.Clear();
                    }

                    mScatterEffect[nPos].gameObject.SetActive(bChildShow);
                }
                else
                {
                    // Activated before the lookup, because GetComponentsInChildren with no
                    // argument skips inactive objects and would find nothing to Play.
                    mScatterEffect[nPos].gameObject.SetActive(bChildShow);
                    ParticleSystem[] nPraticleSys = mScatterEffect[nPos].gameObject.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem sys in nPraticleSys)
                    {
                        sys.Play();
                    }
                }
            }
            else
            {
                BriredorDebug.Log(nPos + " SetEffectShow is null");
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.ToString());
        }
    }

    public void SetEffectShow(int nPos, bool bChildShow)
    {
        if( bChildShow == true && mShow == false ) 
        {
            SetShow(true);
        }

        try
        {
            if (mArEffect[nPos] != null)
            {
                if (bChildShow == false)
                {
                    ParticleSystem[] nPraticleSys = mArEffect[nPos].gameObject.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem sys in nPraticleSys)
                    {
                        sys.Clear();
                    }

                    mArEffect[nPos].gameObject.SetActive(bChildShow);
                }
                else
                {
                    mArEffect[nPos].gameObject.SetActive(bChildShow);
                    ParticleSystem[] nPraticleSys = mArEffect[nPos].gameObject.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem sys in nPraticleSys)
                    {
                        sys.Play();
                    }
                }
            }
            else
            {
                BriredorDebug.Log(nPos + " SetEffectShow is null");
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.ToString());
        }
    }


    /// <summary>
    /// Expects nPos from 2 to 4. For example, nPos 3 uses mNearMissEffect[1], and nPos 0 or 1 gives
    /// a negative index that the catch logs.
    /// </summary>
    public void SetNearMissShow(int nPos, bool bChildShow)
    {
        if (bChildShow == true && mShow == false)
        {
            SetShow(true);
        }

        try
        {
            if (mNearMissEffect[nPos - 2] != null)
            {
                if (bChildShow == false)
                {
                    mNearMissEffect[nPos - 2].gameObject.SetActive(bChildShow);
                }
                else
                {
                    mNearMissEffect[nPos - 2].gameObject.SetActive(bChildShow);

                    // Mute is copied from SoundManager when the effect is shown and is not updated
                    // while it stays visible. An AudioSource must be on the effect object.
                    if (SoundManager.Instance.mutedSFX == true)
                    {
                        mNearMissEffect[nPos - 2].gameObject.GetComponent<AudioSource>().mute = true;
                    }
                    else
                    {
                        mNearMissEffect[nPos - 2].gameObject.GetComponent<AudioSource>().mute = false;
                    }
                }
            }
            else
            {
                BriredorDebug.Log(nPos + " SetEffectShow is null");
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.ToString());
        }
    }
}
