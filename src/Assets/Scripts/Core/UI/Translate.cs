/*
 * Localizes the Text it sits on: SetKey(key) shows the text for that key in the current language,
 * and the label follows when the player changes the language. A label whose key has not been set
 * is left as it is.
 */
using JetBrains.Annotations;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.UI
{
    public class Translate : MonoBehaviour
    {
        private string key;

        public void SetKey(string key)
        {
            this.key = key;
            Show();
        }

        private void Show()
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(key);
        }

        private void OnChangeLanguage(LanguageManager languageManager)
        {
            Show();
        }

        [UsedImplicitly]
        private void Awake()
        {
            LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }
}
