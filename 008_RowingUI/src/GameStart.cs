using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏启动: the object scene 0 holds. Makes the managers the menu needs from their prefabs, then
/// opens the main menu.
/// </summary>
public class GameStart : MonoBehaviour
{
    public List<GameObject> managers;

    void Awake()
    {
        foreach (GameObject manager in managers)
        {
            Instantiate(manager).name = manager.name;
        }
    }

    void Start()
    {
        MainUI.Show();
    }
}
