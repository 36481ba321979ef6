/// <summary>
/// Settings of an enemy that runs towards the player (crossType 0).
/// </summary>
public class MeetEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
