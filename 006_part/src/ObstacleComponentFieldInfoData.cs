/// <summary>
/// One obstacle placed in an obstacle plan.
/// </summary>
public class ObstacleComponentFieldInfoData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
