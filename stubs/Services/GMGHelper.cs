// Stands in for the ad SDK helper: no video is available, so nothing plays and no reward callback runs; only a test's own VideoAvailableForTest makes one available.
using System;
using UnityEngine;

public static class GMGHelper
{
    /// <summary>Test hook: while true, a video is available and watched to its end. Nothing in the game or host sets it.</summary>
    public static bool VideoAvailableForTest { get; set; }
    public static bool checkCanDisplayVideoEnter(int id) { return VideoAvailableForTest; }
    public static void ShowCommonDomobVideo(int id, Action callback = null, string param = "") { if (VideoAvailableForTest && callback != null) { callback(); return; } Debug.Log("GMGHelper: 广告位 " + id + " 没有可播放的视频"); }
}
