/// <summary>
/// Settings of an enemy that runs after the player (crossType 2).
/// </summary>
public class RunAfterEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
