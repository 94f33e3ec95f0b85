/// <summary>
/// Delegate types: a no-argument callback and a two-actor boolean test.
/// </summary>
public class FunData
{
    public delegate void Fun();

    public delegate bool InforFun(RoloObject who, RoloObject otherwho);
}
