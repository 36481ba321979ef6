// Stands in for Chronos (Ludiq): Timeline, an object's own time — the game's time scaled by its LocalClock (Local mode).
using UnityEngine;

namespace Chronos
{
    public enum TimelineMode { Local, Global }

    public class Timeline : MonoBehaviour
    {
        public TimelineMode mode { get; set; }
        public bool recordTransform { get; set; } = true;

        public float timeScale
        {
            get
            {
                LocalClock clock = mode == TimelineMode.Local ? GetComponent<LocalClock>() : null;
                return clock != null ? clock.localTimeScale : 1f;
            }
        }

        public float deltaTime { get { return Time.deltaTime * timeScale; } }
    }
}
