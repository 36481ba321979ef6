/// <summary>
/// 界面接口: what the screens ask of the game — the saved mute flag, and mInf, the running game's
/// side of the bridge (set by the game when it has one).
/// </summary>
public class LTUIInterface
{
    public static LTUIInterface instance = new LTUIInterface();

    public UIInterface mInf;

    public bool IsMute
    {
        get { return UPlayerUtils.GetInt("IsMute", 0) == 1; }
        set { UPlayerUtils.Save("IsMute", value ? 1 : 0); }
    }
}
