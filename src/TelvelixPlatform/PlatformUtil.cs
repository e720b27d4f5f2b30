using UnityEngine;

namespace TelvelixPlatform
{
    public static class PlatformUtil
    {
        /// <summary>
        /// The platform the game runs on, from the engine's runtime platform.
        /// </summary>
        public static Platform ActivePlatform
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer: return Platform.iOS;
                    case RuntimePlatform.Android: return Platform.Android;
                    default: return Platform.Standalone;
                }
            }
        }
    }
}
