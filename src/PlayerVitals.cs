using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health, oxygen and hunger bars, and whether the player is in the water.
/// </summary>
public class PlayerVitals : MonoBehaviour
{
    private static PlayerVitals instance;
    public static PlayerVitals Instance
    {
        get { return instance; }
    }
    public bool inWater;
    public Image healthSlider, oxygenSlider, hungerSlider;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// One strike takes a tenth of the health bar.
    /// </summary>
    public void TakeDamage()
    {
        healthSlider.fillAmount -= 0.1f;
    }
}
