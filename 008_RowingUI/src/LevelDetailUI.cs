/// <summary>
/// 关卡详情: the level detail window (its content comes with the level map).
/// </summary>
public class LevelDetailUI : UPanelBase<LevelDetailUI>
{
    public static string c_name = "LevelDetailUI";

    public static void Show(UDataLevelConfig levelData)
    {
        UPanelManager.Instance.OpenPanel(c_name);
    }

    public void OnClose()
    {
        HidePanelSelf();
    }
}
