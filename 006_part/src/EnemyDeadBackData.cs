/// <summary>
/// How far an enemy is knocked back when it dies by a given death clip.
/// </summary>
public class EnemyDeadBackData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
