/// <summary>
/// The store settings of a build. Windows10 and AppleMacOSX make the player premium and skip
/// purchases.
/// </summary>
[System.Serializable]
public class PublishingPlatform
{
    public enum PlatformType { Standard, Free, Paid, Premium, Underground }
    public enum PlatformFamily { GooglePlay, Windows10, AppleMacOSX }

    public string bundleID;
    public PlatformType platformType;
    public PlatformFamily platformFamily;
}
