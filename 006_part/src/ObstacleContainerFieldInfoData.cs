/// <summary>
/// A moving obstacle container placed in an obstacle plan.
/// </summary>
public class ObstacleContainerFieldInfoData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
