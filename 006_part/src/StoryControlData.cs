/// <summary>
/// A story trigger placed in an obstacle plan.
/// </summary>
public class StoryControlData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
