using UnityEngine;

/// <summary>
/// 建筑: one building on the level map, with the mark shown while it lacks an upgrade.
/// </summary>
public class UIBuilderItem : MonoBehaviour
{
    public UDatabuildConfig builderData;
    public GameObject lackObj;

    public void SetLackObj(bool isLack)
    {
        lackObj.SetActive(isLack);
    }
}
