// Stands in for the carrier/channel payment SDK bridge: a short play help, no more-games page, music allowed; card type, special user and monthly pass come from USDKLinker's test settings.
using UnityEngine;

public class UPaymentSDK : MonoBehaviour
{
    public int curChargeId { get; set; }

    public bool IsSpecialUser { get { return Linker != null && Linker.mIsSpecialUserPC; } }
    public bool MonthlyStatus { get { return Linker != null && Linker.mIsMonthlyStatusPC; } }
    public bool IsCTCard { get { return Linker != null && Linker.mIsCTCardPC; } }
    public bool IsCMCard { get { return Linker != null && Linker.mIsCMUserPC; } }
    public bool IsCUCard { get { return Linker != null && Linker.mIsCUCardPC; } }
    static USDKLinker Linker { get { return USDKLinker.Instance; } }

    public void initPaymentSDK() { Debug.Log("UPaymentSDK: 初始化"); }
    public string GetAbout() { return "版本 " + Application.version; }
    public string GetHelp() { return "左右滑动换道，上滑跳跃，下滑翻滚；躲开障碍，收集金币，冲向终点。"; }
    public bool HaveMoreGame() { return false; }
    public void StartMoreGame() { Debug.Log("UPaymentSDK: 没有更多游戏页面"); }
    public bool IsMusicOpen() { return true; }
    public void InitOperator() { Debug.Log("UPaymentSDK: 初始化能力开放接口"); }
    public void SetMobileNet(bool isOpen) { Debug.Log("UPaymentSDK: 移动数据网络 " + isOpen); }
}
