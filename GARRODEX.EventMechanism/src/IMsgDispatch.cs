namespace GARRODEX.EventMechanism
{
    /// <summary>
    /// Marker for types that publish events through EventExpand.Dispatch and UnBind.
    /// </summary>
    public interface IMsgDispatch
    {
    }
}
