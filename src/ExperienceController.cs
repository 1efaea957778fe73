/*
 * Keeps a singleton that counts experience and levels. Each curExp assignment checks it against 5
 * + (level + 1) × 5, then updates the text and fill bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperienceController : MonoBehaviour
{
    private static ExperienceController instance;
    public static ExperienceController Instance
    {
        get { return instance; }
    }
    int _curExp;
    public int curExp
    {
        get { return _curExp; }
        set
        {
            _curExp = value;
            UpdateExp();
        }
    }
    public int curLvl;
    int expNextLvl;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        curLvl = 1;
        lvlText.text = "等级 " + curLvl.ToString();
    }

    public Image fillExp;
    public Text expText;
    public Text lvlText;

    void UpdateExp()
    {
        // At level 1 the threshold is 15; after levelling up it is 20.
        expNextLvl = 5 + (curLvl + 1) * 5;
        if (curExp >= expNextLvl)
        {
            curLvl++;
            // Resetting through the setter re-runs UpdateExp with the new level, and any excess
            // experience is dropped.
            curExp = 0;
        }
        lvlText.text = "Level " + curLvl.ToString();
        lvlText.text = "等级 " + curLvl.ToString();
        expText.text = curExp.ToString() + "/" + expNextLvl.ToString();
        fillExp.fillAmount = (float)curExp / expNextLvl;
    }
}
