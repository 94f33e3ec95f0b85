/*
 * Checks the duel end to end through the scene that Scene.Load builds: the first frame's Start,
 * dealing and taunts, card clicks, hits and knockback, falling and standing up, the health and
 * stamina bars, the win and lose panels, and ReStart. Each test loads a new scene.
 * GameController.main, Time.timeScale and the Host's lists of Starts, tweens and coroutines are
 * static and shared across tests, which is why the assembly turns test parallelization off.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Duel;
using static TypeData.SkillType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DuelTests
{
    [Fact]
    public void StartSetsTheTimeScaleAndTweenIdsAndDealsTheFirstHand()
    {
        // Time.timeScale is static and an earlier test's Start may have left it at 0.7, so it is
        // reset first to show that the first frame sets it.
        Time.timeScale = 1f;
        GameController game = Scene.Load();
        Assert.Same(game, GameController.main);
        // Before any frame the slots are empty, because dealing happens in Start and the stub
        // queues Start until Host.Step.
        Assert.Equal("", Hand(game)[0]);

        Scene.Frame();

        Assert.Equal(0.7f, Time.timeScale);
        Assert.NotEqual("", Hand(game)[0]);
        Assert.Equal("player", game.player.tweenId);
        Assert.Equal("enemy", game.enemy.tweenId);
    }

    [Fact]
    public void LicensingDealsDifferentCardsOfTheFirstNineOrOnlyStandUpAtFullStamina()
    {
        GameController game = Load();
        string[] firstNine = CardData.datas.Take(9).Select(c => c.name).ToArray();
        Assert.Equal(3, Hand(game).Distinct().Count());
        Assert.All(Hand(game), name => Assert.Contains(name, firstNine));

        // Both fighters are at full stamina, and slot 0 is hidden as a click would leave it. The
        // deal is then expected to put 站起 in every slot, show slot 0 again and give the enemy 站起
        // too.
        game.player.stable = game.player.MPMAX;
        game.enemy.stable = game.enemy.MPMAX;
        game.content.GetChild(0).gameObject.SetActive(false);
        game.Licensing();

        Assert.All(Hand(game), name => Assert.Equal(Of(站起).name, name));
        Assert.True(game.content.GetChild(0).gameObject.activeSelf);
        Assert.Same(Of(站起), game.enemy.useCard);
    }

    [Fact]
    public void TheTauntIsALineWhoseSkillOrConditionHoldsElseDots()
    {
        GameController game = Load();
        // With the enemy at full stamina and no HP change, the taunt is expected to be the dots,
        // and the player's speech is cleared.
        game.enemy.stable = game.enemy.MPMAX;
        game.player.say.text = "hi";
        game.Licensing();
        Assert.Equal("……", game.enemy.say.text);
        Assert.Equal("", game.player.say.text);

        // An hpChange of -3 must meet the enemyInjureMore condition (-2 meets only enemyInjure, as
        // RuleTests checks). The deal is expected to reset hpChange to 0.
        game.enemy.hpChange = -3;
        game.Licensing();

        string[] hurt = CardData.dataInfors.Where(i => i.fun.Method.Name == "enemyInjureMore").Select(i => i.say).ToArray();
        Assert.Contains(game.enemy.say.text, hurt);
        Assert.Equal(0, game.enemy.hpChange);
    }

    [Fact]
    public void ClickingACardPlaysTheRoundAndDealsANewHand()
    {
        GameController game = Load();
        CardObject slot = game.content.GetChild(0).GetComponent<CardObject>();
        Assert.Equal(slot.card.name, slot.nameText.text);
        Assert.Equal(slot.card.describe, slot.describeText.text);

        slot.OnClick();

        Assert.Same(slot.card, game.player.useCard);
        Assert.False(slot.gameObject.activeSelf);
        Scene.RunRound(game);
        Assert.True(slot.gameObject.activeSelf);
    }

    [Fact]
    public void AHitFromTheFrontTakesTheDamageAndKnocksBackAlongTheAttackersFacing()
    {
        GameController game = Load();
        // Two units apart, 突刺 against 飞刀. After 20 frames the enemy's do is -2, the pose for a hit
        // from the front; a hit from behind gives -3. The round takes 2 HP and adds 2 stamina to
        // the enemy, moves the player 1 forward from -1 to 0, and pushes the enemy from 1 to 3.
        Place(game, -1, 1);

        Click(game, 突刺, 飞刀);
        Frames(20);
        Assert.Equal(-2, game.enemy.anim.GetInteger("do"));
        Scene.RunRound(game);

        Assert.Equal(8, game.enemy.HP);
        Assert.Equal(2, game.enemy.stable);
        Assert.Equal(3, X(game.enemy), 3);
        Assert.Equal(0, X(game.player), 3);
        Assert.Equal(0, game.player.stable);
    }

    [Fact]
    public void AFallenFighterActsInTheFirstStepOnlyAndIsDealtOnlyStandUp()
    {
        GameController game = Load();
        // From stamina 8 the player is expected to end this round at the maximum of 10, so it
        // falls (do -3) and moves from -2 to -1. It is then dealt only 站起, and playing that resets
        // its stamina to 0.
        game.player.stable = 8;

        Click(game, 十字斩, 防守反击);
        Frames(100);
        Assert.Equal(-3, game.player.anim.GetInteger("do"));
        Scene.RunRound(game);

        Assert.Equal(10, game.player.stable);
        Assert.Equal(-1, X(game.player), 3);
        Assert.All(Hand(game), name => Assert.Equal(Of(站起).name, name));
        Play(game, 站起, 防守反击);
        Assert.Equal(0, game.player.stable);
    }

    [Fact]
    public void HpAndStaminaFillTheirBarsAndTheBackBarEasesOverASecond()
    {
        GameController game = Load();
        // HP 5 and stamina 5 fill half of each bar at once, so both maxima are 10 here, while the
        // back bar lags behind. At timeScale 0.7, 43 frames are about 0.50 s of scaled time, still
        // mid-ease, and 88 frames are about 1.03 s, past the end.
        game.player.HP = 5;
        game.player.stable = 5;
        Assert.Equal(0.5f, game.player.hpBar.fillAmount);
        Assert.Equal(0.5f, game.player.mpBar.fillAmount);
        Assert.Equal(1f, game.player.hpBackBar.fillAmount);

        Frames(43);
        Assert.InRange(game.player.hpBackBar.fillAmount, 0.51f, 0.99f);
        Frames(45);
        Assert.Equal(0.5f, game.player.hpBackBar.fillAmount);
    }

    [Fact]
    public void NoHpLeftMaxesStaminaAndShowsTheWinOrLosePanel()
    {
        GameController game = Load();
        Place(game, -1, 1);
        game.enemy.HP = 2;

        Play(game, 突刺, 飞刀);

        Assert.True(game.winObj.activeSelf);
        Assert.False(game.failObj.activeSelf);
        Assert.True(game.enemy.stable >= game.enemy.MPMAX);
        // Setting HP to 0 shows the lose panel and fills stamina without any frame running, so
        // both must follow from the HP setter itself.
        game.player.HP = 0;
        Assert.True(game.failObj.activeSelf);
        Assert.Equal(game.player.MPMAX, game.player.stable);
    }

    [Fact]
    public void ReStartPutsBothFightersBackAndHidesThePanel()
    {
        GameController game = Load();
        Place(game, -1, 1);
        Play(game, 突刺, 飞刀);
        game.enemy.HP = 0;
        // do is set to 5 only so that ReStart's reset to 0 can be seen.
        game.player.anim.SetInteger("do", 5);

        game.ReStart();

        Assert.Equal(-2, X(game.player));
        Assert.Equal(2, X(game.enemy));
        Assert.Equal(1, game.player.tran.localScale.x);
        Assert.Equal(-1, game.enemy.tran.localScale.x);
        Assert.Equal(10, game.enemy.HP);
        Assert.Equal(0, game.enemy.stable);
        Assert.Equal(0, game.player.anim.GetInteger("do"));
        Assert.False(game.winObj.activeSelf);
        Assert.NotEqual(Of(站起).name, Hand(game)[0]);
    }
}
