/// <summary>
/// Result of an action: a kind, stop by default, and one value.
/// </summary>
public class ActionData
{
    public ActionData(float value)
    {
        actionType = TypeData.ActionType.stop;
        this.value = value;
    }
    public TypeData.ActionType actionType;
    public float value;
}
