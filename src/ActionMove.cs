/*
 * Runs a move: sets the animator from this instance's move and self types, then tweens the actor's
 * x position linearly toward the target from GameController.MoveTO over GameController.main.time.
 * The distance is read from the passed action, which must be an ActionMove or the cast throws. The
 * signed distance is also what the returned data carries.
 */
using DG.Tweening;
using UnityEngine;

public class ActionMove : Action
{
    public float distance;

    public TypeData.MoveType moveType;

    public TypeData.MoveSelfType moveSelfType;

    public ActionMove(TypeData.DirectType directType, float value,
    TypeData.MoveType moveType = TypeData.MoveType.front, TypeData.MoveSelfType selfType = TypeData.MoveSelfType.normal)
    {
        actionType = TypeData.ActionType.move;
        this.directType = directType;
        this.distance = value;
        this.moveType = moveType;
        this.moveSelfType = selfType;
    }

    public override ActionData Do(RoloObject who, RoloObject otherwho, Action action)
    {
        base.Do(who, otherwho, action);
        ActionMove tt = (ActionMove)action;
        Transform objectTran = who.transform;
        // Facing sets the sign: distance 3 with a negative x scale gives -3.
        float endDistance = tt.distance * (who.tran.localScale.x > 0 ? 1 : -1);

        // Speed scales with the distance's size, so a distance of 2 plays the animation twice as
        // fast; the up case later resets it to 1.
        who.anim.speed = Mathf.Abs(tt.distance);
        switch (moveType)
        {
            case TypeData.MoveType.front:
                {
                    who.anim.SetInteger("do", 1);
                    break;
                }

            case TypeData.MoveType.back:
                {
                    who.anim.SetInteger("do", 5);
                    break;
                }

            case TypeData.MoveType.up:
                {
                    // An up move marks the animator unstable and clears the actor's stable value.
                    who.anim.SetBool("stable", false);
                    who.anim.speed = 1;
                    who.stable = 0;

                    break;
                }
        }


        switch (moveSelfType)
        {
            case TypeData.MoveSelfType.super:
                {
                    who.super = true;
                    break;
                }

        }
        // Killing by the same id set on the new tween stops an earlier move tween from running
        // alongside it.
        DOTween.Kill(who.tweenId + "Move");
        objectTran.DOMoveX(GameController.MoveTO(who, endDistance, TypeData.ActionType.move), GameController.main.time).SetId(who.tweenId + "Move").SetEase(Ease.Linear);
        return new ActionDataMove(endDistance);
    }
}
