/// <summary>
/// Settings of a standing enemy (crossType 4).
/// </summary>
public class StaticEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
