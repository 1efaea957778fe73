using UnityEngine;

/// <summary>
/// Sits on the sun: the time of day runs in hours at speed hours a second, and the sun turns with
/// it, on the horizon at 6 and overhead at 12.
/// </summary>
public class DayNightCycle : MonoBehaviour
{
    private static DayNightCycle instance;
    public static DayNightCycle Instance
    {
        get { return instance; }
    }
    public float speed, timeOfDay;
    public bool isSleeping = true;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        timeOfDay = (timeOfDay + Time.deltaTime * speed) % 24;
        transform.rotation = Quaternion.Euler(new Vector3(timeOfDay / 24 * 360 - 90, 0, 0));
    }
}
