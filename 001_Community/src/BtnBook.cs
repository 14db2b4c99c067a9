/*
 * Joins a Mediator by subscribing Receive, logs messages whose sender name differs from this
 * object's name, and sends its own messages under that name.
 */
using UnityEngine;

public class BtnBook : MonoBehaviour
{
    public Mediator mediator;

    public void Register(Mediator m)
    {
        mediator = m;
        mediator.messageReceived += Receive;
    }

    public void Receive(string message, string from)
    {
        if (from != name)
        {
            BriredorDebug.Log(string.Format("message: {0}  from: {1}  to: {2}", message, from, name));
        }
    }

    public void Send(string message)
    {
        mediator.Send(message, name);
    }
}
