/// <summary>
/// Addresses the game opens (placeholders of the game's pages)
/// </summary>
public static class cUrlDefine
{
    /// <summary>
    /// Facebook page
    /// </summary>
    public const string FACEBOOK        = "https://www.facebook.com/com.example.colorsoccer";
    /// <summary>
    /// YouTube channel
    /// </summary>
    public const string YOUTUBE         = "https://www.youtube.com/@com.example.colorsoccer";
    /// <summary>
    /// Privacy policy
    /// </summary>
    public const string PRIVACY_POLICY  = "https://www.example.com/colorsoccer/privacy_policy.html";
}
