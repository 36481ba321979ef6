// Stands in for the publisher SDK manager: the platform's define symbol, a logged pause hook, and exit that quits the app.
using UnityEngine;

public class USDKManager
{
    static USDKManager instance;
    public static USDKManager Instance { get { if (instance == null) instance = new USDKManager(); return instance; } }
    public string scriptDefineSymbol { get { return Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android"; } }
    public SDKInstance sdkInstance { get; } = new SDKInstance();

    public class SDKInstance
    {
        public void OnGamePause() { Debug.Log("USDKManager: 游戏暂停"); }
        public void ExitGame() { Debug.Log("USDKManager: 退出游戏"); Application.Quit(); }
    }
}
