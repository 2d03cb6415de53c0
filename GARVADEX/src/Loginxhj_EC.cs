/// <summary>
/// Event code set whose only member is Active, valued zero.
/// </summary>
public enum Loginxhj_EC
{
    Active = 0
}
