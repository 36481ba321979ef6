// Stands in for the Unity engine: AudioListener, an enabled flag (nothing is heard).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
