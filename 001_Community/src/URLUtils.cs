/*
 * Turns '&'-separated key=value text into a dictionary, such as a query string without its leading
 * '?'. Null or empty input gives an empty dictionary.
 */
using System;
using System.Collections.Generic;

public class URLUtils
{
    public static Dictionary<string, string> ParseURL(string webURLText)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(webURLText))
        {
            // Empty segments are dropped. A segment without '=' is skipped, text after a second
            // '=' is lost, and for a repeated key the first value wins.
            string[] pairs = webURLText.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            if (pairs != null)
            {
                foreach (string pair in pairs)
                {
                    string[] keyValue = pair.Split(new char[] { '=' });
                    if (keyValue != null && keyValue.Length >= 2 && !result.ContainsKey(keyValue[0]))
                    {
                        result.Add(keyValue[0], keyValue[1]);
                    }
                }
            }
        }
        return result;
    }
}
