// Stand-in for Unity's UI package (namespace UnityEngine.UI): the two UI components the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0, 1); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
