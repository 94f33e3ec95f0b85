/*
 * Builds by hand the objects a scene file would hold for the duel, and steps its frames through
 * Host.Step. Load fills GameController's fields: audio clips, effect objects, hidden win and lose
 * panels, two fighters, and three card slots under content, each with a name and a describe Text.
 * AddComponent runs Awake at once but queues Start for the next Host.Step, so a caller must run
 * one Frame after Load before the first hand exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The duel scene, built in code as the scene file would hold it, and the frames that run it.
/// </summary>
public static class Scene
{
    public static GameController Load()
    {
        var game = new GameObject("GameController").AddComponent<GameController>();
        game.gameObject.AddComponent<AudioSource>();
        game.time = 0.5f;
        game.audioClips = new AudioClip[] { new AudioClip() };
        game.bloodAudioClips = new AudioClip[] { new AudioClip() };
        game.fire = new GameObject("fire");
        game.blood = new GameObject("blood");
        game.winObj = new GameObject("win");
        game.winObj.SetActive(false);
        game.failObj = new GameObject("fail");
        game.failObj.SetActive(false);
        // The player starts at x -2 facing right and the enemy at x 2 facing left. Facing is the
        // sign of the tran child's x scale. ReStart is expected to return both fighters to these
        // places.
        game.player = Fighter("player", -2, 1);
        game.enemy = Fighter("enemy", 2, -1);
        game.content = new GameObject("content").transform;
        for (int i = 0; i < 3; i++)
        {
            var slot = Child(game.content, "card" + i).AddComponent<CardObject>();
            slot.nameText = Child(slot.transform, "name").AddComponent<Text>();
            slot.describeText = Child(slot.transform, "describe").AddComponent<Text>();
        }
        return game;
    }

    static RoloObject Fighter(string name, float x, float facing)
    {
        var rolo = new GameObject(name).AddComponent<RoloObject>();
        rolo.transform.position = new Vector3(x, 0, 0);
        rolo.tran = Child(rolo.transform, "tran").transform;
        rolo.tran.localScale = new Vector3(facing, 1, 1);
        rolo.anim = rolo.tran.gameObject.AddComponent<Animator>();
        rolo.hpBar = Child(rolo.transform, "hpBar").AddComponent<Image>();
        rolo.hpBackBar = Child(rolo.transform, "hpBackBar").AddComponent<Image>();
        rolo.mpBar = Child(rolo.transform, "mpBar").AddComponent<Image>();
        rolo.say = Child(rolo.transform, "say").AddComponent<Text>();
        rolo.pointer = Child(rolo.tran, "pointer").transform;
        rolo.atkPointer = Child(rolo.tran, "atkPointer").transform;
        rolo.bodyPointer = Child(rolo.tran, "bodyPointer").transform;
        rolo.HP = 10;
        rolo.stable = 0;
        return rolo;
    }

    /// <summary>
    /// Parenting after construction keeps the child's world position at the origin, so under a
    /// fighter at x -2 the child's local x becomes 2.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    /// <summary>
    /// One frame of a sixtieth of a second.
    /// </summary>
    public static void Frame()
    {
        // Host scales the step by Time.timeScale, so once Start has set it to 0.7 each frame
        // advances tweens and waits by about 0.0117 seconds.
        Host.Step(1f / 60f);
    }

    /// <summary>
    /// Runs frames until the next hand is dealt, which ends a round, for a minute at most.
    /// </summary>
    public static void RunRound(GameController game)
    {
        // A click hides slot 0 and the next deal shows it again, so its activity marks the end of
        // a round. 3600 frames of 1/60 s cap the wait at one unscaled minute, and the loop runs no
        // frame if slot 0 is already shown.
        for (int frame = 0; frame < 3600 && !game.content.GetChild(0).gameObject.activeSelf; frame++)
        {
            Frame();
        }
    }
}
