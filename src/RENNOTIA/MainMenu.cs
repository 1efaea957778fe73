/*
 * Lets the menu cycle through the languages array, handing each choice to Localization and showing
 * a flag sprite. The sprite is picked by Localization's language id, not by the index into the
 * languages array.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENNOTIA
{
    public class MainMenu : MonoBehaviour
    {
        public SystemLanguage[] languages;
        public Sprite[] langSprites;
        public Image langImage, langImageMini;
        public GameObject btnRateApp, btnMoreGames;

        int langId;

        /// <summary>
        /// Steps forward and wraps round; for example, with 3 languages index 2 goes back to 0.
        /// </summary>
        public void NextLanguage()
        {
            if (langId < languages.Length - 1) langId++;
            else langId = 0;
            Localization.Instance.ChangeLanguage(languages[langId]);
            UpdateLangImage();
        }

        public void PrevLanguage()
        {
            if (langId > 0) langId--;
            else langId = languages.Length - 1;
            Localization.Instance.ChangeLanguage(languages[langId]);
            UpdateLangImage();
        }

        // Use this for initialization
        void Start()
        {
            UpdateLangImage();
        }

        void UpdateLangImage()
        {
            // The local index is reset from Localization's id here, so the next step starts from
            // that id.
            langId = Localization.Instance.langId;
            langImage.sprite = langSprites[langId];
            langImageMini.sprite = langSprites[langId];
        }

        public void OpenURL(string url) { Application.OpenURL(url); }
    }
}
