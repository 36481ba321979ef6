/// <summary>
/// Settings of an enemy that comes from behind (crossType 3).
/// </summary>
public class BackEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
