/*
 * Newtonsoft contract resolver that passes every member name through
 * ServiceUtils.PascalToUnderscoreCase, so that mapped name becomes the JSON key for both
 * serializing and deserializing.
 */
using Newtonsoft.Json.Serialization;

namespace MelreDor
{
    public class UnderscoreLowerCasePropertyNameContractResolver : DefaultContractResolver
    {
        public UnderscoreLowerCasePropertyNameContractResolver() : base() { }

        protected override string ResolvePropertyName(string propertyName)
        {
            return ServiceUtils.PascalToUnderscoreCase(propertyName);
        }
    }
}
