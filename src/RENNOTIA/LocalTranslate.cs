/*
 * Sets a UI Text to one of several per-language strings, chosen by the shared Localization
 * language. Start fills the text once, and Localization.ChangeLanguage calls TranslateUi again on
 * each instance it finds, so the text follows language switches.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENNOTIA {
    public class LocalTranslate : MonoBehaviour {

        public string English;     //Must be not empty
        public string Russian;
        public string German;
        public string Portuguese;
        public string Italian;
        public string Japanese;

        void Start () {
            TranslateUi();
        }

        public void TranslateUi()
        {
            var uiText = GetComponent<Text>();
            if (uiText != null)
            {
                uiText.text = Translate();
            }
        }

        /// <summary>
        /// Needs Localization.Instance to be set. The result starts as English, so any language
        /// without a case below returns the English string.
        /// </summary>
        public string Translate()
        {
            string text = English;
            switch (Localization.Instance.language)
            {
                case SystemLanguage.Russian:
                    // An empty translation is overwritten with English in the field itself, so
                    // later calls return English directly.
                    if (Russian == string.Empty) Russian = English;
                    text = Russian;
                    break;
                case SystemLanguage.Portuguese:
                    if (Portuguese == string.Empty) Portuguese = English;
                    text = Portuguese;
                    break;
                case SystemLanguage.German:
                    if (German == string.Empty) German = English;
                    text = German;
                    break;
                case SystemLanguage.Italian:
                    if (Italian == string.Empty) Italian = English;
                    text = Italian;
                    break;
                case SystemLanguage.Japanese:
                    if (Japanese == string.Empty) Japanese = English;
                    text = Japanese;
                    break;
            }
            return text;
        }

    }
}
