/*
 * Loads the program's texts once, on first use, from a flat JSON object that maps keys to texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace DevLib.LanguageResource
{
    /// <summary>
    /// The program's texts, from Language.json beside the exe.
    /// </summary>
    public static class LanguageResourcemanager
    {
        /// <summary>
        /// Lazy defers reading the file until GetText is first called, so a missing file or bad
        /// JSON throws from that call.
        /// </summary>
        private static readonly Lazy<Dictionary<string, string>> Texts = new Lazy<Dictionary<string, string>>(() =>
            JsonConvert.DeserializeObject<Dictionary<string, string>>(
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.json"))));

        public static string GetText(string key)
        {
            // An unknown key throws KeyNotFoundException instead of returning a default.
            return Texts.Value[key];
        }
    }
}
