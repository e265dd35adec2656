/*
 * Stand-in for SmartLocalization (the localization asset): LanguageManager reads plain language
 * files from Resources/Localization: Languages.txt lists `code;EnglishName;NativeName` per line, and
 * <code>.txt holds `key=value` lines (a literal \n is a newline, # starts a comment).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public SmartCultureInfo(string languageCode, string nativeName)
        {
            this.languageCode = languageCode;
            this.nativeName = nativeName;
        }

        public string languageCode;
        public string nativeName;
    }

    /// <summary>
    /// LanguageManager is a plain class here that Instance builds on first use; in the library it
    /// is a MonoBehaviour that Instance adds to a new GameObject.
    /// </summary>
    public class LanguageManager
    {
        private static LanguageManager _instance;
        private readonly List<SmartCultureInfo> _languages = new List<SmartCultureInfo>();
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

        /// <summary>Raised after the language has changed.</summary>
        public event ChangeLanguageEventHandler OnChangeLanguage;

        static LanguageManager()
        {
            Engine.Resets += () => _instance = null;
        }

        private LanguageManager()
        {
            var list = Resources.Load<TextAsset>("Localization/Languages");
            foreach (string line in (list != null ? list.text : "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] parts = line.Split(';');
                _languages.Add(new SmartCultureInfo(parts[0], parts.Length > 2 ? parts[2] : parts[0]));
            }
            if (_languages.Count > 0)
            {
                Load(_languages[0]);
            }
        }

        public static LanguageManager Instance
        {
            get { return _instance ?? (_instance = new LanguageManager()); }
        }

        public List<SmartCultureInfo> GetSupportedLanguages()
        {
            return new List<SmartCultureInfo>(_languages);
        }

        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            string code = DeviceLanguageCode();
            return _languages.FirstOrDefault(l => l.languageCode == code);
        }

        private static string DeviceLanguageCode()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Turkish:
                    return "tr";
                case SystemLanguage.English:
                    return "en";
                default:
                    return Application.systemLanguage.ToString().Substring(0, 2).ToLowerInvariant();
            }
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            ChangeLanguage(cultureInfo.languageCode);
        }

        public void ChangeLanguage(string languageCode)
        {
            SmartCultureInfo culture = _languages.FirstOrDefault(l => l.languageCode == languageCode);
            if (culture == null)
            {
                Debug.LogError("LanguageManager: language " + languageCode + " is not supported");
                return;
            }
            Load(culture);
            OnChangeLanguage?.Invoke(this);
        }

        private void Load(SmartCultureInfo culture)
        {
            var texts = new Dictionary<string, string>();
            var file = Resources.Load<TextAsset>("Localization/" + culture.languageCode);
            foreach (string line in (file != null ? file.text : "").Split('\n'))
            {
                string trimmed = line.TrimEnd('\r');
                int split = trimmed.IndexOf('=');
                if (split <= 0 || trimmed.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                texts[trimmed.Substring(0, split).Trim()] = trimmed.Substring(split + 1).Replace("\\n", "\n");
            }
            _texts = texts;
        }

        public string GetTextValue(string key)
        {
            if (key != null && _texts.TryGetValue(key, out string value))
            {
                return value;
            }
            Debug.LogWarning("LanguageManager: no text for key " + key);
            return null;
        }
    }
}
