/*
 * Checks the card rules in three ways. Single Action.Do calls test range, facing, stamina costs
 * and defence data. Whole rounds test blocks and counters, hits from behind, moving past each
 * other, dodges and clashes. Last come GameController.MoveTO at the arena's edge, the opponent's
 * card choice by distance and stamina, and the conditions that pick taunts. Place sets the x
 * positions and turns both fighters to face each other; Play runs a round until the next hand is
 * dealt.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Duel;
using static TypeData.SkillType;

public class RuleTests
{
    [Fact]
    public void AnAttackHitsInFrontWithinRangeAndAMissCostsPunish()
    {
        GameController game = Load();
        Action spike = Of(突刺).actions[0];
        // 2.7 apart, the spike hits for 2 and moves 1 with no stamina cost. 2.8 apart, it misses,
        // returns value 0 and costs 4 stamina.
        Place(game, -1.35f, 1.35f);
        var hit = (ActionDataATK)spike.Do(game.player, game.enemy, spike);
        Assert.Equal(2, hit.value);
        Assert.Equal(1, hit.move);
        Assert.Equal(0, game.player.stable);

        Place(game, -1.4f, 1.4f);
        Assert.Equal(0, spike.Do(game.player, game.enemy, spike).value);
        Assert.Equal(4, game.player.stable);

        // The enemy at 0 is behind a player at 0.5 facing right, so 踏前斩's second action deals
        // nothing and moves nothing, yet still costs 2 stamina.
        Action walkUp = Of(踏前斩).actions[1];
        Place(game, 0.5f, 0);
        game.player.tran.localScale = new Vector3(1, 1, 1);
        game.player.stable = 0;
        var behind = (ActionDataATK)walkUp.Do(game.player, game.enemy, walkUp);
        Assert.Equal(0, behind.value);
        Assert.Equal(0, behind.move);
        Assert.Equal(2, game.player.stable);

        // 十字斩's third action still moves 1 with the target behind.
        Action sweepCharge = Of(十字斩).actions[2];
        Assert.Equal(1, ((ActionDataATK)sweepCharge.Do(game.player, game.enemy, sweepCharge)).move);
    }

    [Fact]
    public void AThrowCostsItsPunishOnceHitOrMiss()
    {
        GameController game = Load();
        // Four apart and facing the enemy, the throw hits for 2 and costs 1 stamina. Turned away,
        // it misses and costs 1 again, which brings stamina to 2.
        Action shoot = Of(飞刀).actions[2];
        Assert.Equal(2, shoot.Do(game.player, game.enemy, shoot).value);
        Assert.Equal(1, game.player.stable);

        game.player.tran.localScale = new Vector3(-1, 1, 1);
        Assert.Equal(0, shoot.Do(game.player, game.enemy, shoot).value);
        Assert.Equal(2, game.player.stable);
    }

    [Fact]
    public void ADefenceGivesItsValueDamageAndAnimAndAStopDefenceNothing()
    {
        GameController game = Load();
        Action guard = Of(防守反击).actions[0];
        // On stamina 3 the guard costs 2 and leaves 1. The stop action returns zero value and
        // damage, and its range is not checked.
        game.enemy.stable = 3;
        var data = (ActionDataDef)guard.Do(game.enemy, game.player, guard);
        Assert.Equal(new float[] { 2, 2, 1, -101 }, new float[] { data.value, data.damage, data.range, data.anim });
        Assert.Equal(1, game.enemy.stable);

        Action stop = Of(防守反击).actions[2];
        data = (ActionDataDef)stop.Do(game.enemy, game.player, stop);
        Assert.Equal(new float[] { 0, 0, -100 }, new float[] { data.value, data.damage, data.anim });
    }

    [Fact]
    public void ABlockTakesNoDamageAndItsCounterLandsOnlyWithinRange()
    {
        GameController game = Load();
        // Three apart, the block leaves the enemy unhurt, and the counter takes 2 HP from the
        // player without moving it. 2.5 apart, the enemy again takes nothing and the player stays
        // at 8.
        Place(game, -1.5f, 1.5f);
        Play(game, 踏前斩, 防守反击);
        Assert.Equal(10, game.enemy.HP);
        Assert.Equal(8, game.player.HP);
        Assert.Equal(-1.5f, X(game.player), 3);

        Place(game, -1.25f, 1.25f);
        Play(game, 突刺, 防守反击);
        Assert.Equal(10, game.enemy.HP);
        Assert.Equal(8, game.player.HP);
    }

    [Fact]
    public void AHitDealsTheDifferenceAndFromBehindPlaysTheOtherPose()
    {
        GameController game = Load();
        // Half a unit apart, 后撤步 against 防守反击 costs the enemy 1 HP, adds 1 stamina and pushes it
        // from 0.25 to 1.25. Turning the enemy to face right puts its back to the player, so the
        // spike sets do to -3 and takes 2 HP, from 9 to 7.
        Place(game, -0.25f, 0.25f);
        Play(game, 后撤步, 防守反击);
        Assert.Equal(9, game.enemy.HP);
        Assert.Equal(1, game.enemy.stable);
        Assert.Equal(1.25f, X(game.enemy), 3);

        game.enemy.tran.localScale = new Vector3(1, 1, 1);
        Click(game, 突刺, 飞刀);
        Frames(20);
        Assert.Equal(-3, game.enemy.anim.GetInteger("do"));
        Scene.RunRound(game);
        Assert.Equal(7, game.enemy.HP);
    }

    [Fact]
    public void AMoveFollowsTheFacingAndBothFaceEachOtherAfterTheRound()
    {
        GameController game = Load();
        // One apart, 横扫 carries the enemy from 0.5 to -2.5, past the player. After the round the
        // player faces left (-1) and the enemy faces right (1).
        Place(game, -0.5f, 0.5f);

        Play(game, 飞刀, 横扫);

        Assert.Equal(-2.5f, X(game.enemy), 3);
        Assert.Equal(-1, game.player.tran.localScale.x);
        Assert.Equal(1, game.enemy.tran.localScale.x);
        Assert.Equal(4, game.enemy.stable);
    }

    [Fact]
    public void ASuperDodgeCancelsTheHitInItsStep()
    {
        GameController game = Load();
        Place(game, -1, 1);

        // 闪避 takes the player from -1 to -3, and the spike in the same step does no damage.
        Play(game, 闪避, 突刺);

        Assert.Equal(10, game.player.HP);
        Assert.Equal(-3, X(game.player), 3);
    }

    [Fact]
    public void EqualAttacksClashAndPushBothBackOnlyWhenClose()
    {
        GameController game = Load();
        // One apart, equal spikes push both fighters back 1 to ±1.5. Two apart, each moves 1
        // forward to 0 and there is no push. Neither case deals damage.
        Place(game, -0.5f, 0.5f);
        Play(game, 突刺, 突刺);
        Assert.Equal(-1.5f, X(game.player), 3);
        Assert.Equal(1.5f, X(game.enemy), 3);
        Assert.Equal(10, game.player.HP);

        Place(game, -1, 1);
        Play(game, 突刺, 突刺);
        Assert.Equal(0, X(game.player), 3);
        Assert.Equal(0, X(game.enemy), 3);
        Assert.Equal(10, game.enemy.HP);
    }

    [Fact]
    public void MoveToTakesTheOvershootPastTheBoundaryFromHpOnAHitOnly()
    {
        GameController game = Load();
        // The edge is at ±4, and MoveTO returns the clamped target without moving the fighter. For
        // the enemy, 3.5 + 1.5 = 5 gives 4, with no HP loss because it is a move. For the player,
        // -3.5 - 1.5 = -5 gives -4, and the overshoot of 1 costs 1 HP on an attack. Then -3.5 + 6
        // = 2.5 lies inside the edge, so HP stays 9.
        Place(game, -3.5f, 3.5f);
        Assert.Equal(4, GameController.MoveTO(game.enemy, 1.5f, TypeData.ActionType.move));
        Assert.Equal(10, game.enemy.HP);
        Assert.Equal(-4, GameController.MoveTO(game.player, -1.5f, TypeData.ActionType.atk));
        Assert.Equal(9, game.player.HP);
        Assert.Equal(2.5f, GameController.MoveTO(game.player, 6, TypeData.ActionType.atk));
        Assert.Equal(9, game.player.HP);
    }

    /// <summary>
    /// Deals 300 times and collects, sorted, the distinct CardData.datas indexes the enemy was
    /// given, so every card allowed in that state is almost sure to appear.
    /// </summary>
    static int[] Picks(GameController game)
    {
        return Enumerable.Range(0, 300).Select(i =>
        {
            game.Licensing();
            return System.Array.IndexOf(CardData.datas, game.enemy.useCard);
        }).Distinct().OrderBy(i => i).ToArray();
    }

    [Fact]
    public void TheOpponentPicksFromDistanceAndStamina()
    {
        GameController game = Load();
        Place(game, -1, 1);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, Picks(game));
        Place(game, -1.5f, 1.5f);
        Assert.Equal(new[] { 1, 3, 6, 8 }, Picks(game));
        Place(game, -2, 2);
        Assert.Equal(new[] { 0, 2, 3, 6, 7 }, Picks(game));

        Place(game, -1, 1);
        game.player.stable = game.player.MPMAX;
        Assert.Equal(new[] { 2, 4, 5, 8 }, Picks(game));
    }

    [Fact]
    public void TheTauntConditionsReadTheBarsPlacesAndHpChanges()
    {
        GameController game = Load();
        RoloObject enemy = game.enemy;
        RoloObject player = game.player;
        // say0 is false in the starting state. enemyGood turns true at player HP 6 but not 8. x
        // -3.6 counts as at the border, and HP 2 counts as in danger. An hpChange of -2 is an
        // injury but not the larger one, while -2.5 meets only the larger one.
        Assert.False(InforFunData.say0(enemy, player));
        player.HP = 8;
        Assert.False(InforFunData.enemyGood(enemy, player));
        player.HP = 6;
        Assert.True(InforFunData.enemyGood(enemy, player));
        Assert.False(InforFunData.playerGood(enemy, player));

        Assert.False(InforFunData.playerBorder(enemy, player));
        Place(game, -3.6f, 0);
        Assert.True(InforFunData.playerBorder(enemy, player));

        Assert.False(InforFunData.playerDanger(enemy, player));
        player.HP = 2;
        Assert.True(InforFunData.playerDanger(enemy, player));

        enemy.hpChange = -2;
        Assert.True(InforFunData.enemyInjure(enemy, player));
        Assert.False(InforFunData.enemyInjureMore(enemy, player));
        player.hpChange = -2.5f;
        Assert.False(InforFunData.playerInjure(enemy, player));
        Assert.True(InforFunData.playerInjureMore(enemy, player));
    }
}
