using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the example's scene as the host does: frames from the stand-in and clicks on card slots.
/// </summary>
static class Duel
{
    public static GameController Load()
    {
        GameController game = Scene.Load();
        Scene.Frame();
        return game;
    }

    /// <summary>
    /// Puts the fighters at these x positions, facing each other.
    /// </summary>
    public static void Place(GameController game, float playerX, float enemyX)
    {
        game.player.transform.position = new Vector3(playerX, 0, 0);
        game.enemy.transform.position = new Vector3(enemyX, 0, 0);
        game.player.tran.localScale = new Vector3(Math.Sign(enemyX - playerX), 1, 1);
        game.enemy.tran.localScale = new Vector3(Math.Sign(playerX - enemyX), 1, 1);
    }

    public static Card Of(TypeData.SkillType skill)
    {
        return CardData.datas.First(c => c.skillType == skill);
    }

    /// <summary>
    /// Clicks slot 0 showing the player's card, with the opponent set to play its card.
    /// </summary>
    public static void Click(GameController game, TypeData.SkillType playerCard, TypeData.SkillType enemyCard)
    {
        CardObject slot = game.content.GetChild(0).GetComponent<CardObject>();
        slot.Init(Of(playerCard));
        game.enemy.useCard = Of(enemyCard);
        slot.OnClick();
    }

    public static void Play(GameController game, TypeData.SkillType playerCard, TypeData.SkillType enemyCard)
    {
        Click(game, playerCard, enemyCard);
        Scene.RunRound(game);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Frame();
        }
    }

    public static string[] Hand(GameController game)
    {
        return Enumerable.Range(0, game.content.childCount).Select(i => game.content.GetChild(i).GetComponent<CardObject>().nameText.text).ToArray();
    }

    public static float X(RoloObject rolo)
    {
        return rolo.transform.position.x;
    }
}
