/// <summary>
/// Event codes for a test request, holding only Request at zero.
/// </summary>
public enum TestRequestEventCodeo
{
    Request = 0
}
