/// <summary>
/// A camera setting zone placed in an obstacle plan.
/// </summary>
public class CameraParameterRecorderData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
