// Stands in for the Unity engine: Font, a blank asset placeholder.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
