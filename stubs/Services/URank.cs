// Stands in for the rank server: keeps the best score and distance locally in PlayerPrefs.
using System;
using UnityEngine;

/// <summary>
/// A stored best is replaced only by a strictly higher value, and GetGameRank answers at once.
/// </summary>
public static class URank
{
    public static float MaxScore { get { return PlayerPrefs.GetFloat("URankMaxScore", 0f); } }
    public static float MaxDistance { get { return PlayerPrefs.GetFloat("URankMaxDistance", 0f); } }

    public static bool SaveDistance(int dis)
    {
        if (dis <= MaxDistance) return false;
        PlayerPrefs.SetFloat("URankMaxDistance", dis);
        return true;
    }

    public static void HandlePlayerScoreOnGameOver(int score) { if (score > MaxScore) PlayerPrefs.SetFloat("URankMaxScore", score); }

    public static void GetGameRank(Action<URankData> callBack)
    {
        URankData data = new URankData();
        data.maxScore = MaxScore;
        data.maxDistance = MaxDistance;
        callBack(data);
    }
}
