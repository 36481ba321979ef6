/// <summary>
/// Settings of an enemy that keeps out of the player's way (crossType 1).
/// </summary>
public class DontMeetEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
