/*
 * Counts a UILabel's displayed chip amount from a start value up to an end value, formatting each
 * frame with ChipUtils.ChipToString. PlayAnimation arms the count, and Update advances it each
 * frame until it reaches end. Setting IsTestPlay replays the inspector's test range.
 */
using UnityEngine;

public class LabelAnimation : MonoBehaviour
{
    private UILabel label = null;

    private double start = 0;
    private double end = 0;
    private bool play = false;
    public bool IsTestPlay = false;
    public double TestStartNum = 0;
    public double TestEndNum = 0;
    public float playTime = 1f;

    void Awake ()
    {
        label = GetComponent<UILabel>();
    }

    void Start()
    {
        if (IsTestPlay)
        {
            PlayAnimation(TestStartNum, TestEndNum);
        }
    }

    public void PlayAnimation(double startValue, double endValue)
    {
        start = startValue;
        end = endValue;
        play = true;
    }

    void Update ()
    {
        if(IsTestPlay)
        {
            IsTestPlay = false;
            PlayAnimation(TestStartNum, TestEndNum);
        }

        if (play)
        {
            if (start < end)
            {
                // The step is end/playTime per second, not (end - start)/playTime. For example,
                // start 50, end 100 and playTime 1 reach 100 after 0.5 s. The last step can
                // overshoot end for one frame before the else branch shows end exactly.
                start += (end / playTime) * Time.deltaTime;
                label.text = ChipUtils.ChipToString(start);
            }
            else
            {
                label.text = ChipUtils.ChipToString(end);
                start = 0;
                end = 0;
                play = false;
            }
        }
    }
}
