/*
 * Holds a request's path, URL and the enumerator that sends it, all set through the constructor.
 */
using UnityEngine;
using System.Collections;



public class ConnectErrorData
{
    public System.Collections.IEnumerator send;
    public string path = string.Empty;
    public string url = string.Empty;

    public ConnectErrorData(string _path, System.Collections.IEnumerator _send, string _url)
    {
        path = _path;
        send = _send;
        url = _url;
    }
}
