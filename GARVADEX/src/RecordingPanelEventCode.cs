/// <summary>
/// Two recording panel code sets with identical values: Record is 0, Cancel is 1 and End is 2.
/// </summary>
public enum RecordingPanelEventCode
{
    Record = 0,
    Cancel = 1,
    End = 2
}
public enum RecordingPanelEventCode_Course2
{
    Record = 0,
    Cancel = 1,
    End = 2
}
