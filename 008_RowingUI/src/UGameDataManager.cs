using System.Collections.Generic;

/// <summary>
/// 游戏数据: the values the menu hands to the run (role, weapon, pet, mount, level), by GameData key.
/// </summary>
public static class UGameDataManager
{
    private static Dictionary<int, object> values = new Dictionary<int, object>();

    public static void setVal<T>(int key, T val)
    {
        values[key] = val;
    }

    public static int getVali(int key)
    {
        object val;
        return values.TryGetValue(key, out val) ? (int)val : 0;
    }
}
