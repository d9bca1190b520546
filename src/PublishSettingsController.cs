/// <summary>
/// The store settings this build ships with. The bundle id prefixes every product id of the
/// billing inventory.
/// </summary>
public class PublishSettingsController
{
    public static PublishingPlatform publishingPlatform = new PublishingPlatform
    {
        bundleID = "com.studio.helicopter",
        platformType = PublishingPlatform.PlatformType.Standard,
        platformFamily = PublishingPlatform.PlatformFamily.GooglePlay
    };
}
