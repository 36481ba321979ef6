using UnityEngine;

/// <summary>
/// The obstacle plans ("障碍方案") and decoration plans ("装饰方案") built for a level road.
/// </summary>
public class Obstacles : MonoBehaviour
{
    public GameObject[] obstacle;
    public GameObject[] build;
}
