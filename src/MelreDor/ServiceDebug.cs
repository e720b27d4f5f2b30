/*
 * Resolves the service endpoints. BaseUrl reads an override saved in PlayerPrefs under
 * playerPrefsBaseUrl and falls back to BaseUrlDefault. ConfigUrl and PromoUrl add fixed API paths
 * to it on every read, so setting BaseUrl changes both at once.
 */
using UnityEngine;

namespace MelreDor
{
    public static class ServiceDebug
    {
        public static string BaseUrl
        {
            get
            {
                if (PlayerPrefs.HasKey(playerPrefsBaseUrl))
                {
                    return PlayerPrefs.GetString(playerPrefsBaseUrl);
                }

                return BaseUrlDefault;
            }
            set
            {
                PlayerPrefs.SetString(playerPrefsBaseUrl, value);
            }
        }

        public static string ConfigUrl
        {
            get
            {
                return BaseUrl + "/api/appList";
            }
        }

        public static string PromoUrl
        {
            get
            {
                return BaseUrl + "/api/titleTile";
            }
        }

        /// <summary>
        /// Renaming this key leaves any override already saved under the old key unread.
        /// </summary>
        public static string playerPrefsBaseUrl = "MelreDorBaseUrl";
        public static string BaseUrlDefault = "https://crosspromo-api-stage.example";
    }
}
