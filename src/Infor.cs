/// <summary>
/// Holds a message, a set of skill types and a two-actor test, stored as given.
/// </summary>
public class Infor
{
    public string say;
    public TypeData.SkillType[] skillTypes;
    public FunData.InforFun fun;

    public Infor(string say, TypeData.SkillType[] skillTypes, FunData.InforFun fun)
    {
        this.say = say;
        this.skillTypes = skillTypes;
        this.fun = fun;
    }
}
