namespace GARRODEX.EventMechanism
{
    /// <summary>
    /// Marker for types that bind handlers through EventExpand.Bind.
    /// </summary>
    public interface IMsgBind
    {
    }
}
