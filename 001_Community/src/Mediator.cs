/*
 * Broadcasts a message and sender name to every subscriber of messageReceived; with no subscribers
 * Send does nothing.
 */
using UnityEngine;
using System;

/// <summary>
/// mediator pattern example
/// </summary>
public class Mediator
{
    public Action<string, string> messageReceived;

    public void Send(string message , string form)
    {
        if(messageReceived != null)
        {
            messageReceived(message, form);
        }
    }
}
