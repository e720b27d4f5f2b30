using System.Globalization;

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
    }
}
