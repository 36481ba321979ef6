// Stands in for the Unity engine: CharacterController, a collider the game only looks up.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
    }
}
