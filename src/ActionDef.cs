/*
 * Runs a defence: maps this instance's defence type to an animator id (sweepUP to 3, stop to -100,
 * any other to 0), resets animation speed to one and adds punish to the actor's stable value. The
 * passed action is cast to ActionDef, so the cast throws if it is any other type.
 */
using UnityEngine;

public class ActionDef : Action
{
    public float def;
    public float damage;
    public float range;
    public float punish;
    public TypeData.DefType defType;
    public ActionDef(TypeData.DirectType directType, float def, float damage, float range, float punish, TypeData.DefType defType)
    {
        actionType = TypeData.ActionType.def;
        this.directType = directType;
        this.def = def;
        this.damage = damage;
        this.range = range;
        this.punish = punish;
        this.defType = defType;
    }

    public override ActionData Do(RoloObject who, RoloObject otherwho, Action action)
    {
        ActionData t = base.Do(who, otherwho, action);
        ActionDef tt = (ActionDef)action;
        int AnimId = 0;
        switch (defType)
        {
            case TypeData.DefType.sweepUP:
                {
                    AnimId = 3;
                    break;
                }

            case TypeData.DefType.stop:
                {
                    AnimId = -100;
                    break;
                }
        }
        who.anim.SetInteger("do", AnimId);
        who.anim.speed = 1;
        who.stable += punish;
        // Only a non-stop defence whose base result value is positive returns def and damage from
        // the passed action, with anim -101 instead of the default; range comes from this instance
        // in both returns.
        if (defType != TypeData.DefType.stop)
        {
            if (t.value > 0)
            {
                return new ActionDataDef(tt.def, tt.damage, range, -101);
            }
        }

        return new ActionDataDef(0, 0, range);
    }
}
