/*
 * Parses URLs with System.Uri to return the scheme, host, raw query or a single query parameter. A
 * relative or malformed URL makes the constructor throw.
 */
using System;
using System.Collections.Generic;

public class UriUtil {
    public static string GetScheme(string url)
    {
        Uri uri = new Uri(url);
        return uri.Scheme;
    }

    public static string GetHost(string url)
    {
        Uri uri = new Uri(url);
        return uri.Host;
    }

    public static string GetQuery(string url)
    {
        Uri uri = new Uri(url);
        return uri.Query;
    }

    public static string GetQueryParam(string url, string param)
    {
        string queryString = GetQuery(url);
        if (queryString.Length <= 1)
            return "";

        // Example: "?x=1&y" becomes x mapped to "1" and y mapped to "". A repeated key keeps its
        // last value, and values stay escaped as written.
        string[] query = queryString.Substring(1).Split('&');

        Dictionary<string, string> dic = new Dictionary<string, string>();

        foreach (string kv in query)
        {
            string[] pair = kv.Split('=');
            dic[pair[0]] = pair.Length > 1 ? pair[1] : "";
        }

        return dic.ContainsKey(param) ? dic[param] : "";
    }
}
