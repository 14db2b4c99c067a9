/*
 * Counts a duration down once per second on a label and raises clockTimeZeroCallBack when it runs
 * out. StartTimer stops any running countdown and starts ActivateTimer by name. ActivateTimer
 * waits a second, decrements, formats the remaining time, then starts itself again with the new
 * value, so each tick is a nested coroutine. For the hot-deal button type, the final minute plays
 * a count animation on the top view. DeactivateTimer, also reached once time falls below zero,
 * resets the label and stops the countdown.
 */
using UnityEngine;
using System;
using System.Collections;

public class ClockSystem : MonoBehaviour
{
    public delegate void clockTimeZero();
    public event clockTimeZero clockTimeZeroCallBack;

    public UILabel clockText;
    public double activeTime;
    public ClockSystemType ClockType;

    public void OnDisable()
    {
        // Stopping by name works only because the coroutine was started with its string name.
        StopCoroutine("ActivateTimer");
    }

    public void StartTimer(double time, ClockSystemType type)
    {
        StopCoroutine("ActivateTimer");
        ClockType = type;
        activeTime = 0f;
        activeTime = time;
        object[] objectArray = { ClockType, activeTime };
        clockText.text = "00h 00m 00s";
        StartCoroutine("ActivateTimer", objectArray);
    }

    public IEnumerator ActivateTimer(object[] param)
    {
        // param[0] holds the boxed ClockSystemType and param[1] the boxed double, in the order
        // StartTimer packs them.
        ClockSystemType type = ((ClockSystemType)(int)param[0]);
        double time = (double)param[1];
        yield return new WaitForSeconds(1);

        /*
         * If you select 0 seconds only, you can see 59 seconds and 00 minutes.
         * so, I want to show the time that accurately matched.
         * i added -1 .
         */
        time--;

        // For example, 3725 seconds after the decrement gives 1h 02m 05s. Hours is only the 0 to
        // 23 component, so 90000 seconds shows 01D 01h 00m 00s.
        TimeSpan setTime = TimeSpan.FromSeconds(time);
        int Seconds = setTime.Seconds;
        int Minutes = setTime.Minutes;
        double Hours = setTime.Hours;
        double Days = setTime.TotalDays;

        // If the object is inactive, the chain ends here without raising the callback.
        if (this.gameObject.activeSelf)
        {
            // Zero is still displayed. A start of 3 shows 02s, 01s and 00s, and the callback fires
            // on the following tick at -1, about four seconds after starting.
            if (time >= 0)
            {
				if(type == ClockSystemType.HotDeal_Button)
				{					
					// From 1 to 60 seconds the count animation plays each tick; outside that
					// range, including 0, it is stopped and both deal labels are set fully opaque.
					if(time >= 1 && time <= 60)
					{
						CommonManager.Instance.m_TopView.BuyCoinHotDealCountTen.Play();
					}
					else
					{
						CommonManager.Instance.m_TopView.BuyCoinHotDealCountTen.Stop();
						CommonManager.Instance.m_TopView.BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<UILabel>().alpha = 1;
						CommonManager.Instance.m_TopView.BuyCoinsHotDeal.FindChildGameObject("Label_Deal").GetComponent<UILabel>().alpha = 1;
					}
				}
				
                if (Days < 1)
                {
                    if (Hours >= 1)
                        clockText.text = String.Format("{0}h {1}m {2}s", ((int)Hours).ToString("D2"), Minutes.ToString("D2"), Seconds.ToString("D2"));
                    else
                        clockText.text = String.Format("{0}m {1}s", Minutes.ToString("D2"), Seconds.ToString("D2"));
                }else
                {
                    clockText.text = String.Format("{0}D {1}h {2}m {3}s", ((int)Days).ToString("D2"), ((int)Hours).ToString("D2"), Minutes.ToString("D2"), Seconds.ToString("D2"));
                }

                object[] nextparam = { type, time };
                // Each tick waits on the next one. StopCoroutine by name stops every ActivateTimer
                // started by name on this component, which ends the whole chain.
                yield return StartCoroutine("ActivateTimer", nextparam);
            }
            else
            {
                DeactivateTimer();
                if (clockTimeZeroCallBack != null)
                {
                    clockTimeZeroCallBack();
                }
                yield return null;
            }
        }
    }

    public void DeactivateTimer()
    {
		// Stops the hot-deal animation whatever the clock type.
		CommonManager.Instance.m_TopView.BuyCoinHotDealCountTen.Stop();
        activeTime = 0;
		clockText.text = "00h 00m 00s";
        StopCoroutine("ActivateTimer");
        clockText.alpha = 1;
    }
}
