using System.Text.RegularExpressions;

namespace MelreDor
{
    public static class ServiceUtils
    {
        /// <summary>
        /// "AppStoreURL" becomes "app_store_url": words split where case changes, then lower-cased.
        /// </summary>
        public static string PascalToUnderscoreCase(string s)
        {
            string split = Regex.Replace(s, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", "_");
            return split.ToLowerInvariant();
        }
    }
}
