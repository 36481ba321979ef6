/// <summary>
/// 宠物礼包: the pet gift pack window (its content comes with the gift packs).
/// </summary>
public class UIPackagePet : UPanelBase<UIPackagePet>
{
    public static string c_name = "UIPackagePet";

    public static void Show()
    {
        UPanelManager.Instance.OpenPanel(c_name);
    }

    public void OnClose()
    {
        HidePanelSelf();
    }
}
