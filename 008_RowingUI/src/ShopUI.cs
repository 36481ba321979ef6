using UnityEngine.UI;

/// <summary>
/// 商店: the store window with the player's diamonds and coins; closing it runs the caller's callback.
/// </summary>
public class ShopUI : UPanelBase<ShopUI>
{
    public static string c_name = "ShopUI";
    public Text dimonText;
    public Text coinText;

    private CallBack_Void closeCallBack;

    public static void Show(CallBack_Void callBack = null)
    {
        UPanelManager.Instance.OpenPanel(c_name);
        Instance.closeCallBack = callBack;
        Instance.dimonText.text = DataManager.getCount(1).ToString();
        Instance.coinText.text = DataManager.getCount(2).ToString();
    }

    public void OnClose()
    {
        HidePanelSelf();
        if (closeCallBack != null) closeCallBack();
    }
}
