/// <summary>
/// Custom event targets FACEBOOK and TOAST, implicitly numbered zero and one.
/// </summary>
public enum eCUSTOM_EVENT_SDK
{
    FACEBOOK,
    TOAST,
}
