using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DevLib.Service
{
    /// <summary>
    /// Named texts that page texts refer to as {Resource Name}.
    /// </summary>
    public static class ResourceManager
    {
        private static readonly Dictionary<string, string> Resources = new Dictionary<string, string>();

        public static void AddResource(string name, string value)
        {
            Resources[name] = value;
        }

        /// <summary>
        /// Replaces each {Resource Name} whose name is known by its value.
        /// </summary>
        public static string FindStaticResourceAndReplace(string text)
        {
            return Regex.Replace(text, @"\{Resource (\w+)\}",
                match => Resources.TryGetValue(match.Groups[1].Value, out string value) ? value : match.Value);
        }
    }
}
