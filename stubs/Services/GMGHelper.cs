// Stands in for the ad SDK helper: no video is ever available, so nothing plays and no reward callback runs.
using System;
using UnityEngine;

public static class GMGHelper
{
    public static bool checkCanDisplayVideoEnter(int id) { return false; }
    public static void ShowCommonDomobVideo(int id, Action callback = null, string param = "") { Debug.Log("GMGHelper: 广告位 " + id + " 没有可播放的视频"); }
}
