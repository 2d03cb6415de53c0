/// <summary>
/// Three slider states whose implicit values are Normal 0, Down 1 and Up 2.
/// </summary>
public enum SliderState
{
    Normal,
    Down,
    Up,
}
