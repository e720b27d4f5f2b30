/*
 * The platform the app runs on: standalone, iOS or Android.
 */
namespace TelvelixPlatform
{
    public enum Platform
    {
        Standalone,
        iOS,
        Android
    }
}
