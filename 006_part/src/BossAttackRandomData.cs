/// <summary>
/// One weighted attack choice of a boss.
/// </summary>
public class BossAttackRandomData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
