using UnityEngine;

/// <summary>
/// 数据控制: the game's settings object in the start scene (fight value factor, preview render
/// texture) and the pickups counted at the start of a run.
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController instance;
    public static bool s_isShowWing;
    public static int curGamePickCoin;
    public static int curGamePickScore;

    [HowinInspectorLabel("战斗力系数")]
    public int FightValue = 1;
    public RenderTexture m_render;

    void Awake()
    {
        instance = this;
    }
}
