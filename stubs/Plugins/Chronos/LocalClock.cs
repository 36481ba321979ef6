// Stands in for Chronos (Ludiq): LocalClock, the time scale of one object's Timeline.
using UnityEngine;

namespace Chronos
{
    public class LocalClock : MonoBehaviour
    {
        public float localTimeScale { get; set; } = 1f;
    }
}
