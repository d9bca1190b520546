/*
 * Plain data record tying a network and ad type to a range and two id strings.
 */
using UnityEngine;

public class TGNetworkConfig
{
    public PelroVex.NetworkType network;
    public PelroVex.AdType adType;
    public int range;
    
    public string appid;
    public string zoneid;
}
