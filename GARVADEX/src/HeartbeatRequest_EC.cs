/// <summary>
/// Event codes for a heartbeat request, with Request as the only member at zero.
/// </summary>
public enum HeartbeatRequest_EC
{
    Request = 0
}
