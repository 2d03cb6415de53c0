/// <summary>
/// Five steps numbered zero to four, from Introduction to Production.
/// </summary>
public enum StepControl
{
    Introduction = 0,
    Presentation = 1,
    Consolidation = 2,
    Practice = 3,
    Production = 4
}
