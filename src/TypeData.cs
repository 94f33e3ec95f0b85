public class TypeData
{
    public enum DirectType
    {
        front,
        enemy
    }

    public enum ActionType
    {
        //移动
        move,
        //攻击
        atk,
        //防御
        def,
        /// <summary>
        /// Default type set by the ActionData base constructor.
        /// </summary>
        stop,
        /// <summary>
        /// Data whose value is no attack or defence; DoIE leaves it out of the step's damage.
        /// </summary>
        noData
    }

    public enum DefType
    {
        sweepUP,
        /// <summary>
        /// ActionDef gives stop animation id -100 and no defence.
        /// </summary>
        stop
    }

    public enum MoveType
    {
        front,
        back,
        /// <summary>
        /// Clears the stable animation flag and resets stability to zero.
        /// </summary>
        up,
    }

    public enum MoveSelfType
    {
        /// <summary>
        /// Only super has a case in ActionMove; fragile and normal change nothing there.
        /// </summary>
        normal,
        //虚弱
        fragile,
        super
    }

    public enum ATKType
    {
        //砍劈
        sweep,
        //砍劈蓄力
        sweepCharge,
        //平砍移动
        walkUP,
        sweepDown,
        //突刺
        spike,
        //射击
        shoot
    }
    public enum SkillType
    {
        //横扫
        横扫,
        //防守反击
        防守反击,
        //踏前斩
        踏前斩,
        //后撤步
        后撤步,
        //纵劈
        纵劈,
        //突刺
        突刺,
        //闪避
        闪避,
        //飞刀
        飞刀,
        //十字斩
        十字斩,
        //站起
        站起,

    }

    public enum Rarity
    {
        normal,
        rare
    }
}
