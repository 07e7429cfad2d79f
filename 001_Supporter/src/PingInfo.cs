/*
 * Resolves a host name to an IPv4 address at construction and wraps a Unity Ping to that address.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;

public class PingInfo
{
    Ping ping;

    public string strName;
    public string strDomain;
    public string strIP;

    public int iMaxTime;
    public int iMinTime;
    public int iAveTime;

    public int iLoss;

    public readonly float fMaxFixTime = 2.0f;

    //-----------------------------------------------
    // constructor
    public PingInfo(string name, string domain)
    {
        strName = name;
        strDomain = domain;

        iMaxTime = 0;
        // Starting values for the timing and loss fields.
        iMinTime = 500;
        iAveTime = 0;

        iLoss = 0;

        // When resolution fails, the domain string itself becomes the ping target.
        strIP = GetIPAdress(domain);
        if (strIP == null)
            strIP = domain;
    }

    //-----------------------------------------------
    // public
    public void PingStart()
    {
        // Must run before RoundTripTime or IsDone, which read the Ping it creates.
        ping = new Ping(strIP);
    }

    public int RoundTripTime()
    {
        return ping.time;
    }

    public bool IsDone()
    {
        return ping.isDone;
    }

    //-----------------------------------------------
    // private

    string GetIPAdress(string __strDomain)
    {
        if (string.IsNullOrEmpty(__strDomain))
            return null;

        IPHostEntry temp;
        try
        {
            // This is a blocking DNS lookup, and only SocketException is turned into null.
            temp = Dns.GetHostEntry(__strDomain);
        }
        catch (SocketException)
        {
            return null;
        }

        for (int i = 0; i < temp.AddressList.Length; i++)
        {
            // The first IPv4 entry wins, so a host with only IPv6 addresses gives null.
            if (temp.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                return temp.AddressList[i].ToString();
        }

        return null;
    }
}
