/*
 * Device info records; isGetTime and isGetIP start out false in a default struct.
 */
using System;

public struct TimeInfo
{
    public DateTime time;
    public bool isGetTime;
}

public struct WanIPInfo
{
    public string WanIP;//广域网IP
    public string Address;
    public bool isGetIP;
}

public struct LanIPInfo
{
    public string Name;
    public string LanIP;//局域IP

    public string Mac;
}
