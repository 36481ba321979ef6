/// <summary>
/// Settings of a blocking enemy (crossType 5).
/// </summary>
public class DefendEnemyBaseData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
