using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Telvelix
{
    public static class Locale
    {
        /// <summary>
        /// The device's locale name, such as "sv-SE"; "en-US" where the device names none.
        /// </summary>
        public static string GetLocale()
        {
            string name = CultureInfo.CurrentCulture.Name;
            return string.IsNullOrEmpty(name) ? "en-US" : name;
        }

        /// <summary>
        /// The text for key in the device's language (Resources/Data/Localization/LANGUAGE.bytes),
        /// else in English, else the key itself. The comment is for translators.
        /// </summary>
        public static string GetLocalizedString(string key, string comment)
        {
            var strings = Resources.Load<TextAsset>("Data/Localization/" + GetLocale().Split('-')[0])
                ?? Resources.Load<TextAsset>("Data/Localization/en");
            var text = JObject.Parse(Encoding.UTF8.GetString(strings.bytes))[key];
            return text == null ? key : (string)text;
        }
    }
}
