/*
 * Animates a UILabel's number from its current value, or from zero, up to a goal by adding a fixed
 * step every 0.05 seconds. Run and RunFromZero remove any NumberFlow already on the label's
 * object, add a new one, store it in the static instance field, and start the counting coroutine
 * on it. The component destroys itself once the goal is shown. Only Run's path raises
 * NumberFlowCallBack at the end.
 */
using UnityEngine;
using System.Collections;
using System;

public class NumberFlow : MonoBehaviour
{
    public delegate void NumberFlowEnd();
    public event NumberFlowEnd NumberFlowCallBack;

    public UILabel label;
    public double goal_num;
    public double cur_num;
    static NumberFlow instance;
    static public void Run(UILabel label, double goal_num, float seperate = 20f)
    {

        // Destroying a component ends its coroutines, so the old flow stops driving this label and
        // only the new one counts.
        var numberFlow = label.gameObject.GetComponent<NumberFlow>();
        if (numberFlow != null)
            Destroy(numberFlow);
        instance = label.gameObject.AddComponent<NumberFlow>();
        instance.Excute(label, goal_num,seperate);
    }

    void Excute(UILabel _label, double _goal_num, float seperate)
    {
        label = _label;
        goal_num = _goal_num;
        
        NumberFlow instance_num_flow = NumberFlow.instance;

        if ((bool)label)
        {

            double labelnum = 0;
            // An empty label counts as 0 both for the step size and, once set to "0" below, as the
            // starting value.
            if(label.text != string.Empty)
            {
                labelnum = Convert.ToDouble(label.text);
            }
            double goalnum = goal_num;

            // 지정한 숫자와 현재 UI숫자의 차이를 구한다.
            double result = goalnum - labelnum;
            // 차이를 지정한 초수로 나누어서 1초당 몇의 숫자를 보여줄지 계산.
            double temp_unit = result / seperate;

            if (string.IsNullOrEmpty(label.text))
            {
                label.text = "0";
            }
            if (!label.gameObject.activeSelf)
            {
                label.gameObject.SetActive(true);
            }

            // cur_num restarts from the label text, so a flow begins wherever the label currently
            // stands.
            cur_num = Convert.ToDouble(label.text);
            StartCoroutine(instance.go(label, goalnum, temp_unit));
        }
    }



    public IEnumerator go(UILabel label, double d, double unit)
    {
        for (; ; )
        {
            // Example with seperate 20 from 0 to 1000: the step is 50, the label shows 50 up to
            // 950 with a wait after each, and the twentieth check shows exactly 1000, about 0.95 s
            // in all. A goal at or below the current value makes this check true at once and shows
            // the goal immediately, so counting only runs upward.
            if (d <= (cur_num + unit))
            {
                // The final text is the exact goal, not the accumulated cur_num, so rounding in
                // the step cannot leave the label short.
                label.text = string.Format("{0:N0}", d);
                break;
            }
            else
            {
                cur_num += unit;
                label.text = string.Format("{0:N0}", cur_num);
                yield return new WaitForSeconds(0.05f); //  0.05f 그대로 유지 게임 시작 속도에 영향있음.
            }
        }

        // Subscribers must be attached to this component's event before the goal is reached.
        if (NumberFlowCallBack != null)
        {
            NumberFlowCallBack();
        }
        // Removes only this component; the label keeps the final text.
        Destroy(this);
    }

    static public void RunFromZero(UILabel label, double goal_num, float seperate = 20f)
    {
        var numberFlow = label.gameObject.GetComponent<NumberFlow>();
        if (numberFlow != null)
            Destroy(numberFlow);
        instance = label.gameObject.AddComponent<NumberFlow>();
        // Forcing the text to "0" before ExcuteFromZero makes the starting value 0 and the step
        // goal divided by seperate.
        label.text = "0";
        instance.ExcuteFromZero(label, goal_num, seperate);
    }

    void ExcuteFromZero(UILabel _label, double _goal_num, float seperate)
    {
        label = _label;
        goal_num = _goal_num;
        
        NumberFlow instance_num_flow = NumberFlow.instance;

        if ((bool)label)
        {

            double labelnum = 0;
            if(label.text != string.Empty)
            {
                labelnum = Convert.ToDouble(label.text);
            }
            double goalnum = goal_num;

            // 지정한 숫자와 현재 UI숫자의 차이를 구한다.
            double result = goalnum - labelnum;
            // 차이를 지정한 초수로 나누어서 1초당 몇의 숫자를 보여줄지 계산.
            double temp_unit = result / seperate;

            if (string.IsNullOrEmpty(label.text))
            {
                label.text = "0";
            }
            if (!label.gameObject.activeSelf)
            {
                label.gameObject.SetActive(true);
            }

            cur_num = Convert.ToDouble(label.text);
            StartCoroutine(instance.goFromZero(label, goalnum, temp_unit));
        }
    }

    /// <summary>
    /// Same counting loop as go, but it ends without raising NumberFlowCallBack.
    /// </summary>
    IEnumerator goFromZero(UILabel label, double d, double unit)
    {
        for (; ; )
        {
            if (d <= (cur_num + unit))
            {
                label.text = string.Format("{0:N0}", d);
                break;
            }
            else
            {
                cur_num += unit;
                label.text = string.Format("{0:N0}", cur_num);
                yield return new WaitForSeconds(0.05f); //  0.05f 그대로 유지 게임 시작 속도에 영향있음.
            }
        }
        
        Destroy(this);
    }
}
