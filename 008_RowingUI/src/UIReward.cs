/// <summary>
/// 奖励: the gift window for a gift type (wing, role, pet, mount, armor hero, weapon).
/// </summary>
public class UIReward : UPanelBase<UIReward>
{
    public static string c_name = "UIReward";

    public static void Show(GiftType type, bool isNeedEffect = true)
    {
        UPanelManager.Instance.OpenPanel(c_name);
    }

    public void OnClose()
    {
        HidePanelSelf();
    }
}
