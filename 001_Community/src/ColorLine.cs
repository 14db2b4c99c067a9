/*
 * Copies a UISprite's color from its Red, Green, Blue and Alpha fields each LateUpdate and in the
 * editor, until mAniEnd stops it. The Ani methods drive the assigned Animation, and StopAniPlay
 * turns the sprite white and plays the fixed AniBonusStop clip.
 */
using UnityEngine;

public class ColorLine : MonoBehaviour
{
    public float Alpha = 1.0f;
    public float Red = 1.0f;
    public float Green = 1.0f;
    public float Blue = 1.0f;

    /// <summary>
    /// Private and never reassigned here, so unlike mAniName it cannot be set in the inspector.
    /// </summary>
    private string mScatterStopName = "AniBonusStop";
    public string mAniName = string.Empty;
    public Animation mAni;
    [System.NonSerialized]
    public bool mAniEnd = false;

    protected UISprite uis;
    void Start()
    {
        AniStartPos();
    }

    void LateUpdate()
    {
        setupcolor();
    }

    void OnDrawGizmos()
    {
        setupcolor();
    }

    void setupcolor()
    {
        if (!mAniEnd)
        {
            if (uis == null)
            {
                uis = gameObject.GetComponent<UISprite>();
            }
            uis.color = new Color(Red, Green, Blue, Alpha);
        }
    }

    public void StageClear()
    {
        if (mAniName != string.Empty && mAni != null)
        {
            mAni[mAniName].time = 0.0f;
        }
    }

    /// <summary>
    /// AniPlay, AniStop, AniEnd and StopAniPlay call mAni without a null check, so mAni must be
    /// assigned before any of them runs.
    /// </summary>
    public void AniPlay()
    {
        mAniEnd = false;
        mAni.Play();

    }

    public void AniStop()
    {
        mAniEnd = true;
        mAni.Stop();
    }

    public void AniEnd()
    {
        if (mAniName != string.Empty)
        {
            mAni[mAniName].time = 0.0f;
        }

        mAniEnd = true;
        mAni.Stop();
    }

    /// <summary>
    /// Rewinds the named clip to time zero; Start calls this so the clip begins from its first
    /// frame.
    /// </summary>
    public void AniStartPos()
    {
        if (mAniName != string.Empty && mAni != null)
        {
            mAni[mAniName].time = 0.0f;
        }
    }

    public void StopAniPlay()
    {
        if (uis == null)
        {
            uis = gameObject.GetComponent<UISprite>();
        }
        uis.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mAniEnd = true;
        mAni.Play(mScatterStopName);
        mAni.Play(mScatterStopName, PlayMode.StopAll);
    }
}
