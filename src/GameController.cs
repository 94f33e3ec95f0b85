/*
 * Runs a two-fighter, turn-based duel in Unity. GameController deals a hand of cards to the UI,
 * picks the enemy's card and taunt line, then DoIE plays both chosen cards side by side over three
 * timed steps, resolving hits, blocks and clashes before dealing again. RoloObject holds each
 * fighter's HP and stable values, whose setters redraw the bars, knock the fighter down when
 * stable is full, and end the game at zero HP through the static GameController.main. CardData
 * lists the cards as sequences of step actions, together with taunt lines whose InforFunData
 * predicates test the fighters' bars, position and last-round damage. Action and ActionAtk turn a
 * fighter, play its animation and return the ActionData that DoIE compares, while MoveTO clamps
 * every knockback and lunge to ±boundary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 游戏控制类
/// </summary>
public class GameController : MonoBehaviour
{

    /// <summary>
    /// player is the fighter whose cards are dealt into content, and enemy picks its own card and
    /// speaks in Licensing. Both must be assigned before Start, because Start deals a hand at once.
    /// </summary>
    public RoloObject player;
    public RoloObject enemy;

    /// <summary>
    /// Length in seconds of each of the three steps in DoIE. Move tweens run for time - 0.2 or time
    /// - 0.17 so that they end before the next step starts.
    /// </summary>
    public float time;

    /// <summary>
    /// Half-width of the arena. MoveTO clamps every target x into [-4, 4], and
    /// InforFunData.playerBorder treats the last 0.5 on either side as the edge.
    /// </summary>
    public static float boundary = 4f;

    /// <summary>
    /// Set in Awake so that RoloObject's HP setter can reach GameOver. A second GameController
    /// would overwrite it.
    /// </summary>
    public static GameController main;

    /// <summary>
    /// The taunt chosen by the last Licensing call. Its text is also copied into enemy.say.
    /// </summary>
    public static Infor say;

    private void Awake()
    {
        main = this;
    }
    private void Start()
    {
        // Slows the whole game to 70% speed. This also stretches every WaitForSeconds in DoIE and
        // every tween that runs on scaled time.
        Time.timeScale = 0.7f;
        Licensing();
    }

    public void ReStart()
    {
        // Puts the fighters 4 units apart, facing each other. The sign of tran.localScale.x is the
        // facing, and +1 faces +x.
        player.transform.position = Vector3.left * 2;
        enemy.transform.position = Vector3.right * 2;
        player.tran.localScale = new Vector3(1, 1, 1);
        enemy.tran.localScale = new Vector3(-1, 1, 1);
        // Assigning through the HP and stable setters also redraws both bars. HP 10 fills the bar
        // at the default HPMAX.
        player.HP = 10;
        player.stable = 0;
        enemy.HP = 10;
        enemy.stable = 0;
        // Clears the animator state from the last game, including the stable flag that StateDown
        // sets, so that both fighters start standing.
        player.anim.SetTrigger("reset");
        enemy.anim.SetTrigger("reset");
        player.anim.ResetTrigger("end");
        enemy.anim.ResetTrigger("end");

        player.anim.ResetTrigger("end");
        enemy.anim.ResetTrigger("end");

        player.anim.SetBool("stable", false);
        enemy.anim.SetBool("stable", false);

        player.anim.SetInteger("do", 0);
        enemy.anim.SetInteger("do", 0);

        winObj.SetActive(false);
        failObj.SetActive(false);
        // Deals the first hand of the new game and picks the enemy's first card.
        Licensing();
    }

    /// <summary>
    /// 发牌
    /// </summary>
    public void Licensing()
    {
        //获取所有卡牌，排除站起操作，打乱

        List<int> b = new List<int>();
        // Collects the indices of every card except the last one, which is the stand-up card. That
        // card is only dealt when a fighter's stable bar is full. With ten cards this gives
        // indices 0 to 8.
        for (int i = 0; i < CardData.datas.Length - 1; i++)
        {
            b.Add(i);
        }
        bool over = false;
        while (!over)
        {
            try
            {
                // Shuffles by sorting with a comparer that returns -1 or 0 at random. If Sort
                // throws on these answers, the catch logs the error and the loop runs all three
                // passes again.
                b.Sort((x, y) => Random.Range(-1, 1));//打乱顺序
                b.Sort((x, y) => Random.Range(-1, 1));
                b.Sort((x, y) => Random.Range(-1, 1));
                over = true;
            }
            catch
            {
                print("出现了一次排序错误");
            }
        }
        // A full stable bar means the player is down. In that case every card slot shows the last
        // card, the stand-up card, instead of the shuffled hand.
        if (player.stable < player.MPMAX)//判断体力是否为空
        {
            // Slot i gets card b[i], so content must have no more than nine children, or b[i] runs
            // past the list.
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).gameObject.SetActive(true);
                content.GetChild(i).GetComponent<CardObject>().Init(CardData.datas[b[i]]);
            }
        }
        else
        {
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).gameObject.SetActive(true);
                content.GetChild(i).GetComponent<CardObject>().Init(CardData.datas[CardData.datas.Length - 1]);
            }
        }

        //敌人点牌

        //判断体力是否为空
        if (enemy.stable < enemy.MPMAX)
        {
            // Builds the list of candidate indices into CardData.datas, and the enemy picks one
            // uniformly from it, so reordering that array changes the enemy's play. At distance
            // 1.5 with the player standing, the list is {1, 3 or 6, 2, 4, 5, 8}. At distance 4
            // with the player down, it is {0, 2, 7}.
            List<int> d = new List<int>();
            // Cards 1, 3 and 6 are candidates only while the player's stable bar is below MPMAX.
            if (player.stable < player.MPMAX)
            {
                if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) <= 3)
                {
                    d.Add(1);
                }
                if (Random.Range(0, 2) == 0)
                {
                    d.Add(3);
                }
                else
                {
                    d.Add(6);
                }
            }

            if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) <= 2)
            {
                d.Add(2);
                d.Add(4);
                d.Add(5);
            }

            // The list is never empty here. The distance is either at most 3, which adds card 8,
            // or at least 3, which adds cards 0, 2 and 7.
            if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) <= 3)
            {
                d.Add(8);
            }
            else if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) >= 3)
            {
                d.Add(0);
                d.Add(2);
                d.Add(7);
            }
            enemy.useCard = CardData.datas[d[Random.Range(0, d.Count)]];
        }
        else
        {
            // A downed enemy always plays the last card, the stand-up card.
            enemy.useCard = CardData.datas[CardData.datas.Length - 1];
        }


        // A line qualifies if the enemy's chosen card has one of its skill types, or if its
        // predicate returns true. The predicate is called as fun(enemy, player), so it sees the
        // enemy as who and the player as otherwho.
        List<Infor> infors = new List<Infor>();
        foreach (Infor i in CardData.dataInfors)
        {
            bool t = false;
            foreach (TypeData.SkillType st in i.skillTypes)
            {
                if (enemy.useCard.skillType == st)
                {
                    t = true;
                }
            }
            if (i.fun(enemy, player))
            {
                t = true;
            }
            if (t)
            {
                infors.Add(i);
            }
        }
        enemy.say.text = "";
        player.say.text = "";
        if (infors.Count == 0)
        {
            // This fallback line has no skill types and no predicate, and it is used only when
            // nothing qualifies. It is not added to dataInfors.
            infors.Add(new Infor("……", null, null));
        }
        say = infors[Random.Range(0, infors.Count)];
        enemy.say.text = say.say;
        // hpChange is cleared only after the line is chosen. This lets the injury predicates read
        // the damage taken during the previous DoIE, and ATK then counts the new round's losses
        // from zero.
        player.hpChange = 0;
        enemy.hpChange = 0;
    }

    /// <summary>
    /// 执行卡片的指令
    /// </summary>
    public void Do()
    {
        // player.useCard must already be set before this runs, because Licensing chooses only the
        // enemy's card.
        StartCoroutine(DoIE());
    }

    IEnumerator DoIE()
    {
        // Hides the hand while the round plays. Licensing shows the slots again at the end.
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).gameObject.SetActive(false);
        }
        player.anim.ResetTrigger("end");
        enemy.anim.ResetTrigger("end");

        // ATK sets injure on the fighter it hits, and that fighter skips its remaining steps for
        // the rest of this round.
        player.injure = false;
        enemy.injure = false;
        //列队执行
        for (int progress = 0; progress < 3; progress++)
        {
            // Each step resolves the actions at the same index of both fighters' cards, and a null
            // action leaves that fighter idle with do = 0.
            float damageMine = 0;
            float damageEnemy = 0;
            ActionData dataMine = new ActionData(0);
            ActionData dataEnemy = new ActionData(0);

            // super is cleared before the actions run, so only an action in this same step can
            // make its fighter immune to the other side's attack below.
            player.super = false;
            enemy.super = false;
            if (player.injure is false)
            {
                // A fighter whose stable bar is full acts only in step 0. For a downed fighter,
                // that step holds the stand-up card's only action. A fighter knocked down
                // mid-round stops acting for the rest of the round.
                if (player.stable < player.MPMAX || progress == 0)
                {
                    var v = player.useCard.actions[progress];
                    if (v != null)
                    {
                        // The action is passed as its own third argument, and ActionAtk casts it
                        // back to read damage and range.
                        dataMine = v.Do(player, enemy, v);
                        if (dataMine.actionType != TypeData.ActionType.noData)
                        {
                            damageMine = dataMine.value;
                        }
                    }
                    else
                    {
                        player.anim.SetInteger("do", 0);
                    }
                }
            }
            if (enemy.injure is false)
            {
                if (enemy.stable < enemy.MPMAX || progress == 0)
                {
                    var v = enemy.useCard.actions[progress];
                    if (v != null)
                    {
                        dataEnemy = v.Do(enemy, player, v);
                        if (dataEnemy.actionType != TypeData.ActionType.noData)
                        {
                            damageEnemy = dataEnemy.value;
                        }
                    }
                    else
                    {
                        enemy.anim.SetInteger("do", 0);
                    }

                }
            }
            // Gives the Do animations 0.15 s to start before hits are resolved. Together with the
            // wait at the bottom of the loop, each step lasts time seconds, or 0.25 s more when a
            // block happens.
            yield return new WaitForSeconds(0.15f);

            // An attack against a fighter flagged super deals nothing. A lunge (move > 0) still
            // carries the attacker forward the way it faces, and MoveTO clamps the lunge without
            // taking HP.
            if (dataMine.actionType == TypeData.ActionType.atk)
            {
                ActionDataATK da = (ActionDataATK)dataMine;
                if (enemy.super)
                {
                    da.value = 0;
                    damageMine = 0;
                }

                if (da.move > 0)
                {
                    // Killing the earlier move tween by its id stops two tweens from driving the
                    // same x at once.
                    DOTween.Kill(player.tweenId + "Move");
                    player.transform.DOMoveX(MoveTO(player, player.tran.localScale.x > 0 ? da.move : -da.move, TypeData.ActionType.move), (time - 0.2f)).SetId(player.tweenId + "Move");
                }
            }

            if (dataEnemy.actionType == TypeData.ActionType.atk)
            {
                ActionDataATK da = (ActionDataATK)dataEnemy;
                if (player.super)
                {
                    da.value = 0;
                    damageEnemy = 0;
                }


                if (da.move > 0)
                {
                    DOTween.Kill(enemy.tweenId + "Move");
                    enemy.transform.DOMoveX(MoveTO(enemy, enemy.tran.localScale.x > 0 ? da.move : -da.move, TypeData.ActionType.move), (time - 0.2f)).SetId(enemy.tweenId + "Move");
                }
            }

            // The side with the strictly larger value hits the other for the difference, as long
            // as that side attacked. For example, a player attack of 3 against an enemy non-attack
            // value of 2 gives ATK(2, 3), and the enemy takes 1. An attack of 3 against an attack
            // of 2 costs the loser 1 in the same way.
            if ((damageEnemy - damageMine > 0 && dataEnemy.actionType == TypeData.ActionType.atk) || (damageMine - damageEnemy > 0 && dataMine.actionType == TypeData.ActionType.atk))//玩家攻击了
            {
                ATK(damageEnemy, damageMine);
            }
            else
            {
                // This branch is reached when the enemy's defence value is at least the player's
                // attack, for example 2 against 2. The attack is blocked, and the enemy counters
                // with da.damage if that is positive and the player stands within da.range + 0.25.
                if (damageEnemy - damageMine >= 0 && damageMine > 0 && dataMine.actionType == TypeData.ActionType.atk && dataEnemy.actionType == TypeData.ActionType.def)//玩家为攻击方
                {

                    
                    // The cast holds because the enemy's actionType was just checked as def.
                    ActionDataDef da = (ActionDataDef)dataEnemy;
                    if (da.damage > 0)
                    {
                        enemy.anim.SetInteger("do", da.anim);
                        player.anim.SetInteger("do", -1);
                    }
                    else
                    {
                        enemy.anim.SetInteger("do", -1);
                    }




                    // Spawns the spark at the blocker's attack point and plays a random clash
                    // sound. audioClips must not be empty.
                    Instantiate(fire).transform.position = enemy.atkPointer.position;
                    GetComponent<AudioSource>().PlayOneShot(audioClips[UnityEngine.Random.Range(0, audioClips.Length)]);
                    // The counter lands 0.25 s after the block and checks the distance again at
                    // that moment, because move tweens may still be running.
                    yield return new WaitForSeconds(0.25f);

                    if (da.damage > 0 && Mathf.Abs(player.transform.localPosition.x - enemy.transform.localPosition.x) < da.range + 0.25f)
                    {
                        ATK(da.damage, 0);
                    }
                }
                else if (damageMine - damageEnemy >= 0 && damageEnemy > 0 && dataEnemy.actionType == TypeData.ActionType.atk && dataMine.actionType == TypeData.ActionType.def)//敌人为攻击方
                {
                    
                    
                    // Mirrors the branch above with the roles swapped. The counter goes through
                    // ATK(0, da.damage), whose target is the enemy and whose attacker is the
                    // player.
                    ActionDataDef da = (ActionDataDef)dataMine;
                    if (da.damage > 0)
                    {
                        player.anim.SetInteger("do", da.anim);
                        enemy.anim.SetInteger("do", -1);
                    }
                    else
                    {
                        player.anim.SetInteger("do", -1);
                    }





                    Instantiate(fire).transform.position = player.atkPointer.position;
                    GetComponent<AudioSource>().PlayOneShot(audioClips[UnityEngine.Random.Range(0, audioClips.Length)]);
                    yield return new WaitForSeconds(0.25f);

                    if (da.damage > 0 && Mathf.Abs(player.transform.localPosition.x - enemy.transform.localPosition.x) < da.range + 0.25f)
                    {
                        ATK(0, da.damage);
                    }
                }
                else if (dataMine.actionType == TypeData.ActionType.atk && dataEnemy.actionType == TypeData.ActionType.atk && damageEnemy > 0 &&
                    damageMine > 0 && damageEnemy == damageMine)
                {
                    // Equal positive attacks cancel out, so nobody takes damage, and Common pushes
                    // both fighters apart if they are close.
                    Common();
                }
            }

            yield return new WaitForSeconds(time - 0.15f);
        }

        // After the three steps, both fighters return to idle and wait one more step length before
        // turning to face each other.
        player.anim.SetInteger("do", 0);
        enemy.anim.SetInteger("do", 0);
        yield return new WaitForSeconds(time);

        // Turns each fighter toward the other. At equal x, the player faces -x and the enemy faces
        // +x.
        player.tran.localScale = new Vector3((enemy.transform.localPosition.x > player.transform.localPosition.x ? 1 : -1), 1, 1);
        enemy.tran.localScale = new Vector3((enemy.transform.localPosition.x > player.transform.localPosition.x ? -1 : 1), 1, 1);
        player.anim.SetTrigger("end");
        enemy.anim.SetTrigger("end");
        // Deals the next hand and picks the enemy's next card, which closes the round loop.
        Licensing();
    }

    /// <summary>
    /// Resolves a clash of equal attacks by showing a spark midway between the two attack points
    /// and playing reaction -1 on both fighters. If they stand under 1.25 apart, each is tweened 1
    /// unit back from the way it faces, clamped at the boundary without HP loss.
    /// </summary>
    void Common()
    {
        Vector3 point = (player.atkPointer.position + enemy.atkPointer.position) / 2;
        Instantiate(fire).transform.position = point;
        GetComponent<AudioSource>().PlayOneShot(audioClips[UnityEngine.Random.Range(0, audioClips.Length)]);
        player.anim.SetInteger("do", -1);
        enemy.anim.SetInteger("do", -1);
        if (Mathf.Abs(player.transform.localPosition.x - enemy.transform.localPosition.x) < 1.25f)
        {
            DOTween.Kill(player.tweenId + "Move");
            DOTween.Kill(enemy.tweenId + "Move");
            player.transform.DOMoveX(MoveTO(player, player.tran.localScale.x > 0 ? -1 : 1, TypeData.ActionType.move), (time - 0.17f)).SetId(player.tweenId + "Move");
            enemy.transform.DOMoveX(MoveTO(enemy, enemy.tran.localScale.x > 0 ? -1 : 1, TypeData.ActionType.move), (time - 0.17f)).SetId(enemy.tweenId + "Move");

        }

    }

    /// <summary>
    /// 打某人
    /// </summary>
    void ATK(float damageEnemy, float damageMine)
    {
        // This relies on the caller having already ensured the two values differ. With ATK(x, 0)
        // from a counter, the target is the player.
        var target = damageEnemy - damageMine > 0 ? player : enemy;
        // ATK(1, 3), for example, makes the enemy the target and the player the attacker, and the
        // damage is 2.
        var attacker = damageMine - damageEnemy > 0 ? player : enemy;

        float damage = Mathf.Abs(damageEnemy - damageMine);
        // The blood effect is parented to the target, so it follows the knockback.
        Instantiate(blood, target.transform).transform.position = target.bodyPointer.position;
        GetComponent<AudioSource>().PlayOneShot(bloodAudioClips[UnityEngine.Random.Range(0, bloodAudioClips.Length)]);
        // Marks the target so that DoIE skips its remaining actions this round.
        target.injure = true;
        // If the two localScale.x signs are opposite, the fighters face opposite ways and the
        // target plays reaction -2. If the signs match, both face the same way and it plays -3.
        if ((attacker.tran.localScale.x > 0 && target.tran.localScale.x < 0) || (attacker.tran.localScale.x < 0 && target.tran.localScale.x > 0))
        {
            target.anim.SetInteger("do", -2);
        }
        else
        {
            target.anim.SetInteger("do", -3);

        }
        DOTween.Kill(target.tweenId + "Move");
        // The knockback distance equals the damage and goes the way the attacker faces. Passing
        // atk to MoveTO makes any overshoot past the edge cost extra HP. For example, a target at
        // x 3 hit by an attacker facing +x for damage 2 gives t = 5, so it loses 1 extra HP and
        // lands at x 4.
        target.transform.DOMoveX(MoveTO(target, attacker.tran.localScale.x > 0 ? damage : -damage, TypeData.ActionType.atk), (time - 0.17f)).SetId(target.tweenId + "Move");
        // The HP setter may call GameOver. The damage also raises stable by the same amount, so
        // ten points of damage and punish knock a fighter down at the default MPMAX.
        target.HP -= damage;
        target.hpChange -= damage;
        target.stable += damage;
    }

    /// <summary>
    /// Returns the target x for a move of `where` units from co's current x, clamped to ±boundary.
    /// When how is atk, it also takes the amount past the edge from co's HP as a side effect, so
    /// each move should call it only once. For example, x -3.5 moved by -1 gives -4.5, which is
    /// clamped to -4, and an attack knockback costs 0.5 HP.
    /// </summary>
    public static float MoveTO(RoloObject co, float where, TypeData.ActionType how)
    {
        float t = co.transform.localPosition.x + where;
        if (t > boundary || t < -boundary)
        {
            if (how == TypeData.ActionType.atk)
                co.HP -= Mathf.Abs(t) - boundary;
            t = t > boundary ? boundary : -boundary;
        }
        return t;
    }

    public GameObject shoot;
    /// <summary>
    /// fire is spawned on blocks and clashes, and blood is spawned on hits.
    /// </summary>
    public GameObject fire;
    public GameObject blood;

    /// <summary>
    /// Parent of the card slots. Every child needs a CardObject component.
    /// </summary>
    public Transform content;

    /// <summary>
    /// Both clip arrays are indexed at random, so each must be non-empty.
    /// </summary>
    public AudioClip[] audioClips;
    public AudioClip[] bloodAudioClips;

    /// <summary>
    /// RoloObject's HP setter calls this whenever either fighter's HP is set to 0 or less, so it
    /// can run more than once. The result depends only on the player's HP at that moment.
    /// </summary>
    public void GameOver()
    {
        if (player.HP > 0)
        {
            winObj.SetActive(true);
        }
        else
        {
            failObj.SetActive(true);
        }
    }


    public GameObject winObj;
    public GameObject failObj;

}


/// <summary>
/// 角色控制类
/// </summary>
public class RoloObject : MonoBehaviour
{

    /// <summary>
    /// These are the HP maximum and the stable value at which the fighter goes down. The bars show
    /// HP / HPMAX and stable / MPMAX.
    /// </summary>
    public int HPMAX = 10;
    public int MPMAX = 10;
    /// <summary>
    /// hpChange is the HP lost since the last Licensing, stored as a negative sum. ATK lowers it,
    /// and the injury predicates in InforFunData read it.
    /// </summary>
    [HideInInspector]
    public float hpChange;
    [SerializeField]
    float hp;
    /// <summary>
    /// Setting HP redraws the front bar at once and tweens the back bar to the new fill over 1 s.
    /// At 0 or below, it forces a knockdown by filling stable and then reports GameOver. This runs
    /// on every assignment, including the -= in ATK and in MoveTO.
    /// </summary>
    public float HP
    {
        get { return hp; }
        set
        {
            hp = value;
            hpBar.fillAmount = hp / HPMAX;

            DOTween.To(() => hpBackBar.fillAmount, x => hpBackBar.fillAmount = x, hpBar.fillAmount, 1).SetEase(Ease.InQuad);
            if (hp <= 0)
            {
                stable = MPMAX;
                GameController.main.GameOver();
            }
        }
    }

    [SerializeField]
    float sta;
    /// <summary>
    /// Negative values are raised to 0. Reaching MPMAX starts StateDown, and every further
    /// assignment at or above MPMAX starts another one.
    /// </summary>
    public float stable
    {
        get { return sta; }
        set
        {
            sta = value;
            if (sta < 0) sta = 0;
            if (sta >= MPMAX)
            {
                StartCoroutine(StateDown());
            }
            mpBar.fillAmount = sta / MPMAX;
        }
    }

    /// <summary>
    /// Waits 0.15 s, then sets the animator's stable flag. It also plays reaction -3, unless a hit
    /// reaction (-2 or -3) is already set.
    /// </summary>
    IEnumerator StateDown()
    {
        yield return new WaitForSeconds(0.15f);
        anim.SetBool("stable", true);
        var v = anim.GetInteger("do");
        if (v != -2 && v != -3)
        {
            anim.SetInteger("do", -3);
        }
    }

    /// <summary>
    /// ATK sets this when the fighter is hit, and it is cleared at the start of each DoIE.
    /// </summary>
    [Tooltip("受伤")]
    public bool injure = false;

    /// <summary>
    /// super is cleared before each step. While it is true, the other side's attack in that step
    /// deals 0.
    /// </summary>
    public bool super = false;
    public Image hpBar;
    public Image hpBackBar;
    public Image mpBar;
    public Transform pointer;
    public Transform atkPointer;
    public Transform bodyPointer;
    /// <summary>
    /// tran is the visual transform, and the sign of its localScale.x is the facing: +1 faces +x.
    /// </summary>
    public Transform tran;
    public Text say;
    public Animator anim;
    /// <summary>
    /// The card this fighter plays in the next DoIE.
    /// </summary>
    public Card useCard;
    /// <summary>
    /// tweenId prefixes this fighter's move tween id, so DOTween.Kill stops only its own tween. The
    /// two fighters' object names need to differ for this to hold.
    /// </summary>
    [HideInInspector]
    public string tweenId;
    private void Start()
    {
        tweenId = gameObject.name;
    }
}
/// <summary>
/// GameController relies on the order of these cards. Licensing deals every entry except the last,
/// a downed fighter gets the last entry, and the enemy picks cards by index. Each entry passes
/// three step actions, any of which may be null, and DoIE reads useCard.actions by step index.
/// </summary>
public class CardData
{
    /// <summary>
    /// ActionAtk adds the punish value to the attacker's stable bar when the attack misses, and
    /// always adds it for the shoot type. The last card's only action is a move whose moveType is
    /// up.
    /// </summary>
    public static Card[] datas = new Card[]
    {
        new Card ("横扫","在助跑一段距离后，进行一次强有力的大范围横扫", TypeData.SkillType.横扫, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:1.5f,
            moveType:TypeData.MoveType.front,
            selfType:TypeData.MoveSelfType.normal),
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:1.5f,
            moveType:TypeData.MoveType.front,
            selfType:TypeData.MoveSelfType.normal),
        new ActionAtk(
            directType:TypeData.DirectType.front,
            damage:3,
            range:2.0f,
            punish:4,
            atkType:TypeData.ATKType.sweep)),

        new Card ("防守反击","摆出防御架势，阻挡接下来收到的攻击。若成功抵挡则挥刀进行小范围斩击",TypeData.SkillType.防守反击, TypeData.Rarity.normal,
        new ActionDef(
            directType:TypeData.DirectType.enemy,
            def:2,
            damage:2,
            range:1,
            punish:-2,
            defType:TypeData.DefType.sweepUP),
        new ActionDef(
            directType:TypeData.DirectType.enemy,
            def:2,
            damage:2,
            range:1,
            punish:0,
            defType:TypeData.DefType.sweepUP),
        new ActionDef(
            directType:TypeData.DirectType.front,
            def:0.0f,
            damage:0,
            range:0,
            punish:0,
            defType:TypeData.DefType.stop)),

        new Card ("踏前斩","向前冲刺一段距离后，进行一次小范围斩击",TypeData.SkillType.踏前斩, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:2,
            moveType:TypeData.MoveType.front,
            selfType:TypeData.MoveSelfType.normal),
        new ActionAtk(
            directType:TypeData.DirectType.front,
            damage:2,
            range:1,
            punish:2,
            atkType:TypeData.ATKType.walkUP), null),

        new Card ("后撤步","向后撤退小段距离，然后发动一次强有力的中范围斩击", TypeData.SkillType.后撤步, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.enemy,
            value:-1,
            moveType:TypeData.MoveType.back,
            selfType:TypeData.MoveSelfType.normal),
        new ActionAtk(
            directType:TypeData.DirectType.enemy,
            damage:3,
            range:1.5f,
            punish:1,
            atkType:TypeData.ATKType.walkUP), null),
        
         new Card ("纵劈","向前踏步一小段距离，在短暂的防御准备后，发动一次强有力的小范围劈砍", TypeData.SkillType.纵劈, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:1,
            moveType:TypeData.MoveType.front,
            selfType:TypeData.MoveSelfType.normal),
        new ActionDef(
            directType:TypeData.DirectType.enemy,
            def:1,
            damage:0,
            range:0,
            punish:0,
            defType:TypeData.DefType.sweepUP),
        new ActionAtk(
            directType:TypeData.DirectType.enemy,
            damage:3,
            range:1,
            punish:2,
            atkType:TypeData.ATKType.sweepDown)),

        new Card ("突刺","向前发动一次的超大范围突刺，并因重心前倾向前移动一小段距离", TypeData.SkillType.突刺, TypeData.Rarity.normal,
        new ActionAtk(
            directType:TypeData.DirectType.enemy,
            damage:2,
            range:2.5f,
            punish:4,
            atkType:TypeData.ATKType.spike), null, null),
        
         new Card ("闪避","向后撤退一段距离并闪避攻击，然后摆出堪称完美的防御姿态",TypeData.SkillType.闪避, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.enemy,
            value:-1.5f,
            moveType:TypeData.MoveType.back,
            selfType:TypeData.MoveSelfType.super),
        new ActionMove(
            directType:TypeData.DirectType.enemy,
            value:-0.5f,
            moveType:TypeData.MoveType.back,
            selfType:TypeData.MoveSelfType.super),
        new ActionDef(
            directType:TypeData.DirectType.enemy,
            def:3,
            damage:0,
            range:0,
            punish:-2,
            defType:TypeData.DefType.sweepUP)),

         new Card ("飞刀","花费一段时间精心准备完美一击，随后丢出飞刀造成伤害",TypeData.SkillType.飞刀, TypeData.Rarity.normal,
         null,
         null,
        new ActionAtk(
            directType:TypeData.DirectType.front,
            damage:2,
            range:10f,
            punish:1,
            atkType:TypeData.ATKType.shoot)),

        new Card ("十字斩","向前踏步一小段距离后进行一次小范围挥刀，随后再进行一次大范围横扫。自身也会因此向前移动一小段距离", TypeData.SkillType.十字斩, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:1,
            moveType:TypeData.MoveType.front,
            selfType:TypeData.MoveSelfType.normal),
        new ActionAtk(
            directType:TypeData.DirectType.front,
            damage:1,
            range:1,
            punish:2,
            atkType:TypeData.ATKType.walkUP),
        new ActionAtk(
            directType:TypeData.DirectType.front,
            damage:2,
            range:2f,
            punish:4,
            atkType:TypeData.ATKType.sweepCharge)),

        new Card ("站起","从倒地状态中脱身", TypeData.SkillType.站起, TypeData.Rarity.normal,
        new ActionMove(
            directType:TypeData.DirectType.front,
            value:0,
            moveType:TypeData.MoveType.up,
            selfType:TypeData.MoveSelfType.normal),
        null, null),


    };

    /// <summary>
    /// Licensing matches these taunt lines by skill type or by predicate. An entry with an empty
    /// skill list can only be picked through its predicate, and an entry using say0 can only be
    /// picked through its skill types.
    /// </summary>
    public static Infor[] dataInfors =
        {    new Infor
        (
            say:"出招吧",
            new TypeData.SkillType[]{TypeData.SkillType.防守反击,TypeData.SkillType.闪避, TypeData.SkillType.后撤步},
            new FunData.InforFun(InforFunData.say0)),
        new Infor(say: "进攻，一刻也不能停歇",
        new TypeData.SkillType[]{TypeData.SkillType.踏前斩, TypeData.SkillType.突刺,TypeData.SkillType.后撤步},
        new FunData.InforFun(InforFunData.say0)),
        new Infor(say: "优雅，永不过时",
        new TypeData.SkillType[]{TypeData.SkillType.飞刀, TypeData.SkillType.闪避, TypeData.SkillType.十字斩},
        new FunData.InforFun(InforFunData.say0)),
        new Infor(say: "你阻止不了我",
        new TypeData.SkillType[]{TypeData.SkillType.踏前斩, TypeData.SkillType.突刺, TypeData.SkillType.十字斩},
        new FunData.InforFun(InforFunData.say0)),
        new Infor(say: "你只是在螳臂当车",
        new TypeData.SkillType[]{TypeData.SkillType.纵劈, TypeData.SkillType.横扫, TypeData.SkillType.后撤步},
        new FunData.InforFun(InforFunData.enemyGood)),
        new Infor(say: "我知道我该干什么，你呢？",
        new TypeData.SkillType[]{TypeData.SkillType.闪避, TypeData.SkillType.纵劈, TypeData.SkillType.踏前斩},
        new FunData.InforFun(InforFunData.enemyGood)),
        new Infor(say: "想打败我？就凭你？",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.enemyGood)),
        new Infor(say: "还没结束，你可要小心了",
        new TypeData.SkillType[]{ TypeData.SkillType.踏前斩,TypeData.SkillType.横扫, TypeData.SkillType.飞刀},
        new FunData.InforFun(InforFunData.playerGood)),
        new Infor(say: "我不会输，不能输！",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerGood)),
        new Infor(say: "我会，当心。",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerGood)),
        new Infor(say: "这怎么……可能",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerGood)),
        new Infor(say: "熟能生巧，勤能补拙",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerGood)),
        new Infor(say: "你危险了",
        new TypeData.SkillType[]{ TypeData.SkillType.十字斩, TypeData.SkillType.飞刀,TypeData.SkillType.突刺},
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "这是你的极限了？",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "你在颤抖，你害怕了吗？",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "注意你的重心。我可不希望你在被我杀掉前自己摔死",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "跑得快，不一定会赢。不跌跟头才是成功",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "你要先保护好自己，然后才能轮到进攻",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "结束这场对局吧，立刻！",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerDanger)),
        new Infor(say: "你这是在悬崖边起舞",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerBorder)),
        new Infor(say: "要么进攻要么防守，逃来逃去让人厌恶",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerBorder)),
        new Infor(say: "徒劳，真让人失望",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjure)),
        new Infor(say: "如果你赢不了，那就不要动手",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjure)),
        new Infor(say: "细心是一种美德，可你恰好欠缺",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjure)),
        new Infor(say: "你应该学会自知",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjureMore)),
        new Infor(say: "你的智商看来是个糟糕的意外",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjureMore)),
        new Infor(say: "你的行为只能换来极其难看的死亡",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.playerInjureMore)),
        new Infor(say: "你女朋友会为你挠痒技术感到自豪的",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.enemyInjure)),
        new Infor(say: "我可不记得有设定那种招式",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.enemyInjureMore)),
        new Infor(say: "那是一步好棋",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.enemyInjureMore)),
        new Infor(say: "那一招顶多算是中等水平",
        new TypeData.SkillType[]{ },
        new FunData.InforFun(InforFunData.enemyInjureMore)),

    };
}


/// <summary>
/// Licensing calls these predicates as fun(enemy, player), so who is the enemy and otherwho is the
/// player. The bar tests read hpBar.fillAmount, which the HP setter sets to HP / HPMAX.
/// </summary>
public class InforFunData
{
    //总是会说的话（占位符）
    public static bool say0(RoloObject who, RoloObject otherwho)
    {
        // Always returns false, so lines that use it depend only on skill-type matches.
        return false;
    }


    //胜利时
    public static bool enemyGood(RoloObject who, RoloObject otherwho)
    {
        // Returns true when the enemy's HP fraction leads by at least 0.3, for example 0.8 against
        // 0.5.
        if (who.hpBar.fillAmount - otherwho.hpBar.fillAmount >= 0.3f)
        {
            return true;
        }
        return false;
    }
    public static bool playerGood(RoloObject who, RoloObject otherwho)
    {
        // Returns true when the player's HP fraction leads by at least 0.3.
        if (otherwho.hpBar.fillAmount - who.hpBar.fillAmount >= 0.3f)
        {
            return true;
        }
        return false;
    }

    //濒危的人说的话
    public static bool playerBorder(RoloObject who, RoloObject otherwho)
    {
        // Returns true within 0.5 of either edge. With boundary 4, that means the player's x is
        // below -3.5 or above 3.5.
        if (otherwho.transform.position.x<-GameController.boundary+0.5f || otherwho.transform.position.x> GameController.boundary - 0.5f)
        {
            return true;
        }
        return false;
    }
    public static bool playerDanger(RoloObject who, RoloObject otherwho)
    {
        // Returns true when the player's stable bar is full or the player's HP fraction is at most
        // 0.2, which is 2 of 10 HP by default.
        if ((otherwho.mpBar.fillAmount>=1f) || (otherwho.hpBar.fillAmount<=0.2f))
        {
            return true;
        }
        return false;
    }

    //受伤时
    public static bool enemyInjure(RoloObject who, RoloObject otherwho)
    {
        // Returns true when the enemy lost up to 2 HP last round, for example hpChange -1.5. A
        // loss of exactly 2 counts here, and any larger loss goes to enemyInjureMore.
        if (who.hpChange < 0 && who.hpChange >= -2f)
        {
            return true;
        }
        return false;
    }
    public static bool enemyInjureMore(RoloObject who, RoloObject otherwho)
    {
        if (who.hpChange < -2)
        {
            return true;
        }
        return false;
    }
    public static bool playerInjure(RoloObject who, RoloObject otherwho)
    {
        // Applies the same ranges to the player's hpChange.
        if (otherwho.hpChange <0 && otherwho.hpChange >= -2f)
        {
            return true;
        }
        return false;
    }
    public static bool playerInjureMore(RoloObject who, RoloObject otherwho)
    {
        if (otherwho.hpChange < -2)
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// 操作基类
/// </summary>
public class Action
{
    public TypeData.ActionType actionType;

    /// <summary>
    /// When directType is enemy, Do first turns the fighter toward the opponent. Other values keep
    /// the current facing.
    /// </summary>
    public TypeData.DirectType directType;

    /// <summary>
    /// Returns an ActionData built with 1 when who faces otherwho, allowing 0.25 of overlap, and
    /// with -1 otherwise. ActionAtk treats a positive value as facing.
    /// </summary>
    public virtual ActionData Do(RoloObject who, RoloObject otherwho, Action action)
    {
        if (directType == TypeData.DirectType.enemy)
        {
            // Turns only when the opponent is more than 0.25 away on the other side, so fighters
            // at nearly the same x do not flip back and forth. For example, with who at 0 facing
            // -x and the other at 1, 1 > 0.25, so who turns to +x.
            if (otherwho.transform.localPosition.x > (who.transform.localPosition.x + 0.25f) && who.tran.localScale.x < 0)
            {
                who.tran.localScale = new Vector3(-who.tran.localScale.x, 1, 1);
            }
            if (otherwho.transform.localPosition.x < (who.transform.localPosition.x - 0.25f) && who.tran.localScale.x > 0)
            {
                who.tran.localScale = new Vector3(-who.tran.localScale.x, 1, 1);

            }
        }
        //判定面向方向是否是正确的
        if ((otherwho.transform.localPosition.x > (who.transform.localPosition.x - 0.25f) && who.tran.localScale.x > 0) ||
            (otherwho.transform.localPosition.x < (who.transform.localPosition.x + 0.25f) && who.tran.localScale.x < 0))
        {
            // With who at 0 facing +x and the other at -0.2, this still counts as facing, because
            // -0.2 > -0.25.
            return new ActionData(1);
        }
        return new ActionData(-1);
    }
}

/// <summary>
/// An attack step sets the attack animation and returns the card's damage on a hit. On a miss it
/// returns 0 and adds punish to the attacker's stable bar.
/// </summary>
public class ActionAtk : Action
{
    public float damage;
    public float range;
    public float punish;
    public TypeData.ATKType atkType;

    public ActionAtk(TypeData.DirectType directType, float damage, float range, float punish, TypeData.ATKType atkType)
    {
        actionType = TypeData.ActionType.move;
        this.directType = directType;
        this.damage = damage;
        this.range = range;
        this.punish = punish;
        this.atkType = atkType;
    }
    public override ActionData Do(RoloObject who, RoloObject otherwho, Action action)
    {
        var d = base.Do(who, otherwho, action);

        // When DoIE calls this, action is the same object as this, so dt's fields match this
        // instance's fields.
        ActionAtk dt = (ActionAtk)action;

        // move stays 0 unless the attack type lunges forward.
        ActionDataATK ar = new ActionDataATK(dt.damage, 0);
        int doAnim = 0;
        // The animator do codes are 2 for sweep and sweepCharge, 4 for walkUP, 6 for sweepDown, 7
        // for spike and 8 for shoot. Any other type leaves 0.
        if (atkType == TypeData.ATKType.sweep)
        {
            doAnim = 2;
        }
        else if (atkType == TypeData.ATKType.walkUP)
        {
            doAnim = 4;
        }
        else if (atkType == TypeData.ATKType.sweepDown)
        {
            doAnim = 6;
        }
        else if (atkType == TypeData.ATKType.spike)
        {
            doAnim = 7;
            // spike and sweepCharge carry the attacker 1 unit forward in DoIE, even when they
            // miss.
            ar.move = 1;
        }
        else if (atkType == TypeData.ATKType.sweepCharge)
        {
            doAnim = 2;
            ar.move = 1;
        }
        else if (atkType == TypeData.ATKType.shoot)
        {
            doAnim = 8;
            // shoot adds its punish up front, whether or not it hits.
            who.stable += punish;
        }


        who.anim.SetInteger("do", doAnim);
        who.anim.speed = 1;

        // A hit needs the facing check to pass and the opponent closer than range + 0.25. For
        // example, with range 1, distance 1.2 hits and 1.3 misses, and the miss costs 2 stable
        // when punish is 2.
        if ((d.value > 0) && Mathf.Abs(otherwho.transform.localPosition.x - who.transform.localPosition.x) < (dt.range + 0.25f))
        {

        }
        else
        {
            ar.value = 0;
            // shoot is left out here because its punish was already added above.
            if (doAnim != 8)
            {
                who.stable += punish;
            }

        }

        return ar;
    }
}
