// Stand-in for the Rain Maker asset's rain script (DigitalRuby.RainMaker): it keeps the intensity
// that the weather sets; there is no rain to draw.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class RainScript : MonoBehaviour
    {
        public float RainIntensity;
    }
}
