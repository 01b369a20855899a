/// <summary>
/// Security modes NONE and AES_256, implicitly numbered zero and one.
/// </summary>
public enum eSECURITY_TYPE
{
    NONE,
    AES_256,
}
