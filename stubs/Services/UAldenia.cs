// Stands in for the channel/aggregator SDK: no sign-in, no server (server params only from USDKLinker's test key/value), pages and logs printed to the console.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every method here answers at once, so any callback runs before the method returns. Of the four
/// events, only OnInit is raised, from initSDK; the other three are never raised.
/// </summary>
public class UAldenia : MonoBehaviour
{
    public static UAldenia Instance { get; set; }
    public static bool isAlreadyInited;
    public static event Action<bool> OnChannelLoginListener;
    public static event Action OnGotPackageListData;
    public static event Action OnInit;
    public static event Action<string> OnGotServerRewardData;

    public LogSender logSender { get; } = new LogSender();
    public DateTime startTime { get; private set; } = DateTime.Now;
    public string UID { get { return ""; } }
    public string NickName { get { return ""; } }
    public bool IsNicknameMofifed { get { return false; } }
    /// <summary>
    /// When a USDKLinker exists, its test flag alone decides the answer, whatever the device's real
    /// reachability is.
    /// </summary>
    public bool IsHaveInternet { get { return Linker != null ? Linker.testInternetPC : Application.internetReachability != NetworkReachability.NotReachable; } }
    static USDKLinker Linker { get { return USDKLinker.Instance; } }

    public void initSDK()
    {
        startTime = DateTime.Now;
        if (Linker != null && !string.IsNullOrEmpty(Linker.testParamKey))
            USDKUtils.UServerData.serverDynamicData[Linker.testParamKey] = Linker.testParamValue;
        isAlreadyInited = true;
        if (OnInit != null) OnInit();
    }

    public string getChannelID() { return Linker != null ? Linker.chanelId : ""; }
    public void UpdateNickName(string name, string phone, Action<bool, string> callback) { callback(false, "未登录"); }
    public void OpenKefu() { Print("打开客服中心"); }
    public void GetAdPage() { Print("没有动态公告"); }
    public void GetTotelPriceFromServer(DateTime start, DateTime end, Action<string> callback) { Print("没有服务器，无累计金额"); callback(""); }
    public void OpenWebPage(string data, string linkType) { Print("打开网页 " + data + " (" + linkType + ")"); }
    public void OpenOnlineChatRoom(int vipLevel) { Print("打开在线聊天室 vip" + vipLevel); }
    public bool ShowActivityPage(bool autoAlertTip) { Print("没有活动页面"); return false; }
    public void ShowInitAdBuyPosition(int position) { Print("没有广告位 " + position); }
    public void ShowSDKRank(string type) { Print("打开排行榜 " + type); }
    public void GameArchive(string data, Action<bool, string> callback) { callback(false, "未登录"); }
    public bool CanShowLottery() { return false; }
    public bool UseValidateUI() { return false; }
    public bool UseValidateUI(bool isGift) { return false; }
    public void GetCDKeyData(string cdKey, Action<bool, string> callback) { callback(false, "没有服务器"); }
    public void CallCommonMethod(string methodKey, Dictionary<string, string> param, Action<string> callback) { Print("没有服务器: " + methodKey); if (callback != null) callback(""); }
    public void SetMailCountListener(Action<int> listener) { Print("没有邮件服务"); }
    public void ShowMailDialog(string linkType) { Print("打开邮箱 " + linkType); }

    static void Print(string text) { Debug.Log("UAldenia: " + text); }

    public class LogSender
    {
        public void sendConsumeLog(int count, int itemId, ULogData data) { Print("消耗 " + itemId + " x" + count + " " + data); }
        public void SendStartGameLog() { Print("游戏开始"); }
        public void SendGameOverLog(bool isWin, int reviveCount, float distance, float score, int seconds, int coins) { Print("游戏结束 win=" + isWin + " revive=" + reviveCount + " distance=" + distance + " score=" + score + " time=" + seconds + " coin=" + coins); }
        public void SendPageLog(bool isPage, string from, string to, string mark) { Print("界面 " + from + " -> " + to + " " + mark); }
    }
}
