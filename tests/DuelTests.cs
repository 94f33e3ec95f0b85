using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DuelTests
{
    [Fact]
    public void ClickingACardPlaysTheRoundAndDealsANewHand()
    {
        GameController game = Scene.Load();
        Scene.Frame();
        CardObject slot = game.content.GetChild(0).GetComponent<CardObject>();

        slot.OnClick();

        Assert.Same(slot.card, game.player.useCard);
        Assert.False(slot.gameObject.activeSelf);
        Scene.RunRound(game);
        Assert.True(slot.gameObject.activeSelf);
        Assert.NotEqual("", slot.nameText.text);
    }
}
