// Stand-in for the Unity engine: Resources (assets beside the program, and every loaded object of a type) and Application.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Every component of that type, on inactive objects too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            SceneManager.objects.ToList().SelectMany(go => go.components.OfType<T>()).ToArray();

        /// <summary>A text asset from the Resources folder beside the program, named without its extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public enum SystemLanguage { English, German, French, Italian, Spanish, Portuguese, Turkish, SerboCroatian, Russian, Polish, Unknown }

    public static class Application
    {
        /// <summary>The device language, read from LANG (de_DE gives German); English when it is unset.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(lang)) return SystemLanguage.English;
                switch (lang.Substring(0, Math.Min(2, lang.Length)).ToLowerInvariant())
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "tr": return SystemLanguage.Turkish;
                    case "sr": case "hr": case "bs": return SystemLanguage.SerboCroatian;
                    case "ru": return SystemLanguage.Russian;
                    case "pl": return SystemLanguage.Polish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }
}
