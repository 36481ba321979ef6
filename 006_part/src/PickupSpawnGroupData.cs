/// <summary>
/// A group of pickups placed in an obstacle plan.
/// </summary>
public class PickupSpawnGroupData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
