/// <summary>
/// Event codes for a prompt bar, where Active is zero and Hide is one.
/// </summary>
public enum PromptBar_EC
{
    Active = 0,
    Hide = 1,
}
