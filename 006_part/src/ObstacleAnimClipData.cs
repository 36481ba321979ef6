/// <summary>
/// An animation clip setting of a placed obstacle.
/// </summary>
public class ObstacleAnimClipData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
