/// <summary>
/// Result types that each fix the action kind and carry extra fields: attack damage plus movement,
/// defence values with damage, range and animation id, or a distance.
/// </summary>
public class ActionDataATK : ActionData
{
    public float move;

    public ActionDataATK(float damage, float move = 0f) : base(damage)
    {
        actionType = TypeData.ActionType.atk;
        this.value = damage;
        this.move = move;

    }
}

public class ActionDataDef : ActionData
{
    public float damage;
    public float range;
    public int anim;
    /// <summary>
    /// anim defaults to -100, the id ActionDef sends the animator for a stop defence.
    /// </summary>
    public ActionDataDef(float def, float damage, float range, int anim = -100) : base(def)
    {
        actionType = TypeData.ActionType.def;
        this.value = def;
        this.damage = damage;
        this.range = range;
        this.anim = anim;
    }
}

public class ActionDataMove : ActionData
{
    public ActionDataMove(float move) : base(move)
    {
        actionType = TypeData.ActionType.noData;
        this.value = move;
    }
}
