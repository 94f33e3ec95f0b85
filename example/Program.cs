/*
 * Runs the duel from the console. It loads the scene and steps one frame so that the queued Start
 * calls deal the first hand, then prints both fighters and the hand and reads lines until input
 * ends. A slot number clicks that slot's card and steps frames until the next hand is dealt; r
 * restarts; any other line prints the usage.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part: loads the duel scene, runs its frames and passes typed clicks on.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameController game = Scene.Load();
        Scene.Frame();
        Show(game);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "r")
            {
                game.ReStart();
                Show(game);
            }
            else if (int.TryParse(line, out int slot) && slot >= 0 && slot < game.content.childCount)
            {
                // The opponent's card is read before the click because dealing the next hand sets
                // the opponent's next useCard, so reading it after the round would name the coming
                // card, not the one just played.
                Card enemyCard = game.enemy.useCard;
                game.content.GetChild(slot).GetComponent<CardObject>().OnClick();
                Scene.RunRound(game);
                Console.WriteLine("You played " + game.player.useCard.name + ", the opponent played " + enemyCard.name + ".");
                Show(game);
            }
            else
            {
                Console.WriteLine("Type a slot number (0 to " + (game.content.childCount - 1) + ") to play that card, or r to restart.");
            }
        }
    }

    static void Show(GameController game)
    {
        Console.WriteLine();
        Console.WriteLine(Fighter("Player", game.player));
        Console.WriteLine(Fighter("Enemy ", game.enemy));
        Console.WriteLine("Enemy says: " + game.enemy.say.text);
        if (game.winObj.activeSelf)
        {
            Console.WriteLine("*** YOU WIN ***  (r to restart)");
        }
        if (game.failObj.activeSelf)
        {
            Console.WriteLine("*** YOU LOSE ***  (r to restart)");
        }
        for (int i = 0; i < game.content.childCount; i++)
        {
            CardObject card = game.content.GetChild(i).GetComponent<CardObject>();
            Console.WriteLine("  " + i + "  " + card.nameText.text + "  " + card.describeText.text);
        }
        Console.Write("> ");
    }

    static string Fighter(string label, RoloObject rolo)
    {
        // Numbers print with at most two decimals and no trailing zeros, so HP 10 shows as 10 and
        // x -1.25 as -1.25.
        return label + "  HP " + rolo.HP.ToString("0.##") + "  stamina " + rolo.stable.ToString("0.##") + "  x " + rolo.transform.position.x.ToString("0.##");
    }
}
