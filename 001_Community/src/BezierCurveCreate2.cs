/*
 * Moves this object along a Bezier curve from mStartPos to mEndPos. Setting mMove makes the next
 * FixedUpdate call SetPoint, which builds control points, samples nPointCreateCnt positions into
 * CurveList and arms playback. FixedUpdate then advances mIndex by elapsed time over mCheckTime
 * and writes that sample to localPosition. When the index runs past the list, playback stops and,
 * if mCloseEffect is set, its particles are cleared and it is deactivated one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BezierCurveCreate2 : MonoBehaviour
{
    private BetterList<Vector3> CurveList = new BetterList<Vector3>();
    /// <summary>
    /// Control points: 0 is the start, 3 the end, 1 and 2 the inner handles; the quadratic path
    /// uses only 0, 1 and 3.
    /// </summary>
    private Vector3[] cp = new Vector3[4];

    public GameObject mStartPos;
    public GameObject mEndPos;
    public GameObject mCloseEffect;
    public bool mEndEffectSound;
    public GameObject mFriendSoundMrg;
    public bool mMove;

    private bool mUpdate;
    private float mNowTime;
    public int mIndex;

    /// <summary>
    /// Seconds per sample, set by SetPoint to fPlayTime / nPointCreateCnt; e.g. 1.0 / 100 = 0.01 s.
    /// </summary>
    public float mCheckTime;    

    /// <summary>
    /// Scales the sum of start and end to place the base point for the handles; 0.5 gives the
    /// midpoint.
    /// </summary>
    public float fCurvePoint = 0.5f;
    public int nPointCreateCnt = 100;
    public float fPlayTime = 1.0f;
    public bool bCubic = true;
    public float fXPoint = 100;
    public float fYPoint = 100;

    // Use this for initialization
    void Start()
    {    
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {        
        if (mMove)
        {
            mMove = false;            
            SetPoint();
        }

        if (mUpdate)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
            mNowTime += Time.deltaTime;

            if (mNowTime > mCheckTime)
            {
                // Skips as many samples as whole intervals have passed, e.g. mNowTime 0.025 with
                // mCheckTime 0.01 adds 2.
                mIndex += (int)(mNowTime / mCheckTime);

                if (mIndex >= CurveList.size)
                {
                    mUpdate = false;

                    if (mCloseEffect != null)
                    {                        
                        StartCoroutine(SetActiveFalse());                        
                    }
                }
                else
                {
                    gameObject.transform.localPosition = CurveList[mIndex];
                    // The remainder past the last whole interval is dropped when the timer
                    // restarts from zero.
                    mNowTime = 0;
                }
            }
        }
    }
    
    IEnumerator SetActiveFalse()
    {
        yield return new WaitForSeconds(1.0f);

        if (mCloseEffect.gameObject.activeSelf)
        {
            // Clears the live particles of every child ParticleSystem before the effect object is
            // switched off.
            ParticleSystem[] p = mCloseEffect.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in p)
            {
                ps.Clear();
            }

            mCloseEffect.SetActive(false);
        }
    }    

    public void SetPoint()
    {        
        cp[0] = mStartPos.transform.localPosition;
        cp[3] = mEndPos.transform.localPosition;

        Vector3 transtemp;
        // E.g. start (0,0), end (200,100) and fCurvePoint 0.5 give transtemp (100,50).
        transtemp.x = (cp[0].x + cp[3].x) * fCurvePoint;
        transtemp.y = (cp[0].y + cp[3].y) * fCurvePoint;
        transtemp.z = 0;

        // Continuing the example, tempHalf1 is (50,25) and tempHalf2 is (150,75).
        Vector3 tempHalf1 = (transtemp + cp[0]) / 2 ;
        Vector3 tempHalf2 = (cp[3] + transtemp) / 2 ;

        // Handles are pushed in opposite directions: with both offsets 100, cp[1] becomes
        // (150,125) and cp[2] becomes (50,-25).
        cp[1].x = tempHalf1.x + fXPoint;
        cp[1].y = tempHalf1.y + fYPoint;
        cp[1].z = 0;

        cp[2].x = tempHalf2.x - fXPoint;
        cp[2].y = tempHalf2.y - fYPoint;
        cp[2].z = 0;

        // Control points must be complete before sampling, and playback state is reset only after
        // the list is rebuilt.
        ComputeBezier();

        mNowTime = 0;
        mIndex = 0;
        mUpdate = true;
        mCheckTime = fPlayTime / (float)nPointCreateCnt;        
    }

    Vector3 PointOnCubicBezierCubic(float t)
    {
        Vector3 ret;
        float one_minus_t = 1f - t;
        float one_minus_t_squared = one_minus_t * one_minus_t;
        float one_minus_t_cubed = one_minus_t_squared * one_minus_t;
        float t_cubed = t * t * t;
        // Cubic Bernstein form on x and y; z is fixed at -10 for every sample.
        ret.x = one_minus_t_cubed * cp[0].x +  3f * t * one_minus_t_squared * cp[1].x + 3f * t * t * one_minus_t * cp[2].x + t_cubed * cp[3].x;
        ret.y = one_minus_t_cubed * cp[0].y +  3f * t * one_minus_t_squared * cp[1].y + 3f * t * t * one_minus_t * cp[2].y + t_cubed * cp[3].y;
        ret.z = -10f;
        return ret;
    }

    Vector3 PointOnCubicBezierQuadratic(float t)
    {
        Vector3 ret;
        float one_minus_t = 1f - t;
        float one_minus_t_squared = one_minus_t * one_minus_t;
        float t_squared = t * t;
        // Quadratic form from cp[0], cp[1] and cp[3]; cp[2] plays no part here.
        ret.x = one_minus_t_squared * cp[0].x + 2f * t * one_minus_t * cp[1].x + t_squared * cp[3].x;
        ret.y = one_minus_t_squared * cp[0].y + 2f * t * one_minus_t * cp[1].y + t_squared * cp[3].y;
        ret.z = -10f;
        return ret;
    }

    void ComputeBezier()
    {
        float addTime;
        int i;
        int nPointCnt = nPointCreateCnt;
        CurveList.Clear();

        {
            // Dividing by n-1 makes the last sample land on t = 1 exactly, e.g. n = 100 gives
            // steps of 1/99; nPointCreateCnt must be at least 2.
            addTime = 1.0f / (float)(nPointCnt - 1);

            if (bCubic)
            {
                for (i = 0; i < nPointCnt; i++)
                {
                    Vector3 TimePos = PointOnCubicBezierCubic(i * addTime);                    
                    CurveList.Add(TimePos);
                }
            }
            else
            {
                // The quadratic branch rebuilds cp[1] from the plain midpoint of start and end,
                // ignoring fCurvePoint, then offsets it by fXPoint and fYPoint.
                Vector3 transtemp;
                transtemp.x = (cp[0].x + cp[3].x) * 0.5f;
                transtemp.y = (cp[0].y + cp[3].y) * 0.5f;
                transtemp.z = 0;

                cp[1].x = transtemp.x + fXPoint;
                cp[1].y = transtemp.y + fYPoint;
                cp[1].z = 0;

                for (i = 0; i < nPointCnt; i++)
                {
                    Vector3 TimePos = PointOnCubicBezierQuadratic(i * addTime);                    
                    CurveList.Add(TimePos);
                }
            }
        }
    }
}
