/*
 * Sends one HTTP form POST to Host + URI as a coroutine. The request carries the instance's string
 * parameters and uses the shared GlobalVariables.SID value as its Cookie header. The coroutine
 * yields once per frame until the request finishes, then calls the OnNetResult callback once: with
 * Error and the error text, or with OK and the response body. When setCookie is true, a successful
 * response's SET-COOKIE header replaces GlobalVariables.SID, so every later call sends the new
 * session value.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class CookieWeb
{
    public enum ReturnCode
    {
        Error = 0,
        OK = 1
    };

    public delegate void OnNetResult(ReturnCode code, string result);

    /// <summary>
    /// Form fields for this request, keyed by name. Hashtable.Add throws on a duplicate key, so
    /// each name can be added only once until ClearParam.
    /// </summary>
    private Hashtable Params = new Hashtable();
    private static Hashtable m_cookie = new Hashtable();

    public string Host { get; set; }
    public string URI { get; set; }

    public CookieWeb()
    {
    }

    public void AddParam(string key, string value)
    {
        Params.Add(key, value);
    }

    /// <summary>
    /// The numeric overloads store the value's ToString text, so every stored value is a string, as
    /// the cast in WebCallProc requires.
    /// </summary>
    public void AddParam(string key, double value)
    {
        AddParam(key, value.ToString());
    }

    public void AddParam(string key, int value)
    {
        AddParam(key, value.ToString());
    }

    public void ClearParam()
    {
        Params.Clear();
    }

    public Hashtable GetParams()
    {
        return this.Params;
    }

    /// <summary>
    /// Must be run through StartCoroutine. The request is built inside the try, and the method then
    /// waits on it frame by frame.
    /// </summary>
    public IEnumerator WebCallProc(OnNetResult callback, bool setCookie = false)
    {
        WWW def = null;
        try
        {
            WWWForm form = new WWWForm();
            // An empty parameter set still sends one field, value=test.
            if (Params.Count == 0)
            {
                form.AddField("value", "test");                	
            }
			
			foreach (DictionaryEntry p in Params)
            { 
				form.AddField((string)p.Key, (string)p.Value);
            }
			
			// Starts from the form's own headers (its content type) and adds the session cookie on
			// top.
			Dictionary<string,string> headers = form.headers;
			headers.Add("Cookie", GlobalVariables.SID);
			def = new WWW(Host + URI, form.data, headers);

        }
        catch (Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
		
        while (!def.isDone)
        {
            yield return null;
        }

		if (!string.IsNullOrEmpty(def.error))
        {
            if (callback != null)
            {
                string errorMessage = def.error;
                NetWork.Instance.NetLog("[WWW ERROR MESSAGE] : " + errorMessage);
                callback(ReturnCode.Error, errorMessage);
            }
        }
        else
        {
			if( setCookie == true )
			{
				// The whole header value is stored as-is and is sent back as the Cookie header on
				// the next request.
				if(def.responseHeaders.ContainsKey("SET-COOKIE"))
				{
					GlobalVariables.SID = def.responseHeaders["SET-COOKIE"];
				}
			}
			
            if (callback != null)
            {
                string responseText = def.text;
                callback(ReturnCode.OK, responseText);
            }
        }

        // Releases the finished WWW request after the callback has run.
        if (def != null)
        {
            def.Dispose();
            def = null;
        }
    }
}
