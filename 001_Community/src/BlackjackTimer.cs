/*
 * The click coroutine waits fifteen seconds and then runs every EventDelegate in callback. It does
 * nothing if the list is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
/// <summary>
/// 사용 안되는 클래스 
/// </summary>
public class BlackjackTimer : MonoBehaviour
{
    public List<EventDelegate> callback;
    void Start()
    {
    }

    IEnumerator click()
    {
        yield return new WaitForSeconds(15);
        if(callback != null)
        {
            EventDelegate.Execute(callback);
        }
    }
}
