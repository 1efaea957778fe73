/*
 * Keeps one persistent instance that holds the current language and a small numeric id for it. The
 * first instance to wake survives scene loads and reads the system language unless isTest is set,
 * and any later instance destroys itself. ChangeLanguage updates both values and pushes the change
 * to the LocalTranslate components it finds.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class Localization : MonoBehaviour
    {
        private static Localization instance;
        public SystemLanguage language;
        public bool isTest;
        public int langId;
        // Awake is called when the script instance is being loaded.
        void Awake()
        {
            // Only the first instance is kept; a duplicate removes its whole GameObject, not just
            // this component.
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
                Init();
            }
            else
            {
                Debug.LogWarning("<color=green>RENNOTIA::Localization::instance is already created. Delete duplicate.</color>");
                Destroy(gameObject);
            }
        }

        void Init()
        {
            // With isTest set, the language assigned in the Inspector is used instead of the
            // device's.
            if(!isTest) language = Application.systemLanguage;
            switch (language)
            {
                case SystemLanguage.Russian: langId = 1; break;
                case SystemLanguage.Portuguese: langId = 2; break;
                case SystemLanguage.German: langId = 3; break;
                case SystemLanguage.Italian: langId = 4; break;
                case SystemLanguage.Japanese: langId = 5; break;
            }
        }

        public void ChangeLanguage(SystemLanguage newLanguage)
        {
            language = newLanguage;
            switch (language)
            {
                case SystemLanguage.Russian: langId = 1; break;
                case SystemLanguage.Portuguese: langId = 2; break;
                case SystemLanguage.German: langId = 3; break;
                case SystemLanguage.Italian: langId = 4; break;
                case SystemLanguage.Japanese: langId = 5; break;
                // Any language not listed here, English included, maps to id 0.
                default: langId = 0; break;
            }

            // Only LocalTranslate components on active objects are found and refreshed.
            var translates = FindObjectsOfType<LocalTranslate>();
            foreach (LocalTranslate translate in translates)
            {
                translate.TranslateUi();
            }
        } 

        public static Localization Instance
        {
            get { return instance; }
        }
    }
}
