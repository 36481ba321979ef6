using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏工具: helpers shared by the game's screens.
/// </summary>
public static class GameHelper
{
    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        if (image != null) image.sprite = sprite;
    }
}
