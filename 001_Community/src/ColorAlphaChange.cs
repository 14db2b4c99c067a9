/*
 * Copies the public Red, Green, Blue and Alpha fields into a UISprite's color every LateUpdate,
 * and in the editor through OnDrawGizmos, until mAniEnd is set. The Ani methods play, stop or
 * rewind the assigned Animation and toggle mAniEnd. StopAniPlay forces the sprite to white and
 * plays the mScatterStopName clip.
 */
using UnityEngine;

public class ColorAlphaChange : MonoBehaviour
{
    public float Alpha = 1.0f;
    public float Red = 1.0f;
    public float Green = 1.0f;
    public float Blue = 1.0f;

    public string mAniName = string.Empty;
    public Animation mAni;
    [System.NonSerialized]
    public bool mAniEnd = false;

    public AudioSource mBtnSound;
    protected UISprite uis;

    public string mScatterStopName = "AniBonusStop";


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

    /// <summary>
    /// Writes the fields as well as the sprite, so the next LateUpdate keeps this color instead of
    /// reverting it.
    /// </summary>
    public void DirectSetColor(float fRed, float fGreen, float fBlue, float fAlpha)
    {
        if (uis == null)
        {
            uis = gameObject.GetComponent<UISprite>();
        }
        uis.color = new Color(fRed, fGreen, fBlue, fAlpha);

        Red = fRed;
        Green = fGreen;
        Blue = fBlue;
        Alpha = fAlpha;
    }

    public void StageClear()
    {
        if (mAniName != string.Empty && mAni != null)
        {
            mAni[mAniName].time = 0.0f;
        }
    }

    public void AniPlay()
    {
        mAniEnd = false;
        if (mAni)
            mAni.Play();
    }

    public void AniStop()
    {
        mAniEnd = true;
        if (mAni)
            mAni.Stop();
    }

    public void AniEnd()
    {
        if (mAniName != string.Empty && mAni != null)
        {
            mAni[mAniName].time = 0.0f;
        }

        mAniEnd = true;
        if (mAni)
            mAni.Stop();
    }

    /// <summary>
    /// Rewinds mAniName to time zero only if mAni has a state with that name, which it checks by
    /// walking its states.
    /// </summary>
    public void AniStartPos()
    {
        if (!string.IsNullOrEmpty(mAniName) && mAni != null)
        {
            foreach (AnimationState anim in mAni)
            {
                if (anim.name.Equals(mAniName))
                {
                    mAni[mAniName].time = 0.0f;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets mAniEnd so that later LateUpdate calls do not replace the white color.
    /// </summary>
    public void StopAniPlay()
    {
        if (uis == null)
        {
            uis = gameObject.GetComponent<UISprite>();
        }
        uis.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mAniEnd = true;
        if (mScatterStopName != string.Empty && mAni)
        {
            mAni.Play(mScatterStopName);
            mAni.Play(mScatterStopName, PlayMode.StopAll);
        }
    }
}
