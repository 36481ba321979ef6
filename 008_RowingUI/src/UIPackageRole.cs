/// <summary>
/// 角色礼包: the role gift pack window (its content comes with the gift packs).
/// </summary>
public class UIPackageRole : UPanelBase<UIPackageRole>
{
    public static string c_name = "UIPackageRole";

    public static void Show()
    {
        UPanelManager.Instance.OpenPanel(c_name);
    }

    public void OnClose()
    {
        HidePanelSelf();
    }
}
