// Stands in for the Android Java callback receiver of the channel SDK: nothing calls back here.
using UnityEngine;

public class UJavaInterface : MonoBehaviour
{
}
