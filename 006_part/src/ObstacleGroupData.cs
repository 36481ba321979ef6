/// <summary>
/// One obstacle plan of a level ("障碍方案"), built into an ObstacleGroup when the road is made.
/// </summary>
public class ObstacleGroupData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
