using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏工具: helpers shared by the game's screens, and a pool of model instances kept by their
/// source model under a hidden buffer object.
/// </summary>
public static class GameHelper
{
    private static Dictionary<GameObject, Stack<GameObject>> pool = new Dictionary<GameObject, Stack<GameObject>>();
    private static Transform buffer;

    public static bool isIOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        if (image != null) image.sprite = sprite;
    }

    /// <summary>
    /// A pooled instance of model (of prefab when model is null), else a new one from factory or a
    /// copy of prefab.
    /// </summary>
    public static GameObject InstantiateObject(GameObject prefab, GameObject model, Callback_GameObject_V factory, bool isDefault = false)
    {
        GameObject key = model ?? prefab;
        Stack<GameObject> free;
        while (pool.TryGetValue(key, out free) && free.Count > 0)
        {
            GameObject obj = free.Pop();
            if (obj == null) continue;
            obj.transform.SetParent(null);
            obj.SetActive(true);
            return obj;
        }
        return factory != null ? factory() : GameObject.Instantiate(prefab);
    }

    public static Transform getBufferTransform()
    {
        if (buffer == null)
        {
            buffer = new GameObject("GameHelperBuffer").transform;
            GameObject.DontDestroyOnLoad(buffer.gameObject);
        }
        return buffer;
    }

    /// <summary>
    /// Puts an instance back into the pool of its source model, hidden under the buffer.
    /// </summary>
    public static void DestroyObject(GameObject obj, GameObject sourceModel)
    {
        Stack<GameObject> free;
        if (!pool.TryGetValue(sourceModel, out free)) pool[sourceModel] = free = new Stack<GameObject>();
        obj.SetActive(false);
        obj.transform.SetParent(getBufferTransform());
        free.Push(obj);
    }

    public static void saveTimeByKey(string key, DateTime time)
    {
        UPlayerUtils.Save(key, time.Ticks.ToString());
    }

    public static DateTime getTimeByKey(string key, DateTime defaultTime)
    {
        return UPlayerUtils.HasKey(key) ? new DateTime(long.Parse(UPlayerUtils.GetString(key, "0"))) : defaultTime;
    }
}
