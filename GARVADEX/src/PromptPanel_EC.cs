/// <summary>
/// Event codes for a prompt panel, with only Active defined at zero.
/// </summary>
public enum PromptPanel_EC
{
    Active = 0,
}
