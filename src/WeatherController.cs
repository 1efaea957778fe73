/*
 * Picks a random weather type on a timer and runs its effects. Each frame, Update calls the
 * handler for the current type. isReady lets each handler start its coroutine only once per
 * weather period, and it is reset when the timer runs out and a new type is drawn. Rain and storm
 * fade the rain effect in, hold it and fade it out, storm also spawns lightning flashes, and fog
 * changes the render settings for a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.RainMaker;

public class WeatherController : MonoBehaviour {

    public WeatherType type;
    public RainScript rain;
    public float delay, timer;
    private float timerLightning;
    public GameObject[] lightPref;
    public bool isWater;
    private bool isReady = true;

    private static WeatherController instance;
    public static WeatherController Instance
    {
        get { return instance; }
    }

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Each Awake overwrites the static reference, so Instance returns the last instance
        // loaded.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The first weather change comes after 80 seconds; later changes come after delay.
        timer = 80;
    }

    // Update is called once per frame
    void Update()
    {
        switch (type)
        {
            case WeatherType.CLEAN: { break; }
            case WeatherType.RAIN: { Rain(); break; }
            case WeatherType.STORM: { Storm(); break; }
            case WeatherType.FOG: { Fog(); break; }
        }

        if (timer <= 0)
        {
            isReady = true;
            // The int overload of Random.Range excludes 4, so the values drawn are 0 to 3.
            type = (WeatherType)Random.Range(0, 4);
            timer = delay;
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }

    void Rain()
    {
        if (isReady)
        {
            StartCoroutine(RainOnCor(0.5f));
            isReady = false;
        }
    }

    void Fog()
    {
        if (isReady)
        {
            StartCoroutine(FogOn());
            isReady = false;
        }
    }

    void Storm()
    {
        if (isReady)
        {
            StartCoroutine(RainOnCor(1));
            isReady = false;
        }
        // A new flash starts every 3 seconds while the storm type stays current.
        if (timerLightning <= 0)
        {
            StartCoroutine(LightningCor());
            timerLightning = 3;
        }
        else
        {
            timerLightning -= Time.deltaTime;
        }
    }

    IEnumerator FogOn()
    {
        yield return null;
        if (!isWater)
        {
            RenderSettings.fogColor = Color.white;
            RenderSettings.fogEndDistance = 30;
            // The fog lasts delay minus 10 seconds, then the end distance and colour are set back.
            yield return new WaitForSeconds(delay - 10);

            RenderSettings.fogEndDistance = 500;
            RenderSettings.fogColor = new Color(0, 0.5f, 0.5f, 1);
        }
    }

    IEnumerator LightningCor()
    {
        // The prefab index is 0 to 2, so lightPref needs at least three entries.
        GameObject lightObj = Instantiate(lightPref[Random.Range(0, 3)], new Vector3(Random.Range(-35f, 35f), 7, Random.Range(-35f, 35f)), BackpackSystem.Instance.transform.rotation);

        for (float i = 0; i <= 1; i += Time.deltaTime*5)
        {
            // Alpha rises by 5 per second, so the fade-in takes about 0.2 seconds, and the
            // fade-out below takes about a seventh of a second.
            lightObj.GetComponent<Renderer>().materials[0].SetColor("_TintColor", new Color(1, 1, 1, i));
            yield return null;
        }

        for (float i = 1; i >= 0; i -= Time.deltaTime * 7)
        {
            lightObj.GetComponent<Renderer>().materials[0].SetColor("_TintColor", new Color(1, 1, 1, i));
            yield return null;
        }
        Destroy(lightObj);
    }

    IEnumerator RainOnCor(float intensity)
    {
        // Intensity rises by 1 per 20 seconds; for example, 0.5 takes about 10 seconds to reach.
        // It then holds for 50 seconds and falls by 1 per 10 seconds.
        for (float i = 0; i <= intensity; i += Time.deltaTime/20)
        {
            rain.RainIntensity = i;
            yield return null;
        }

        yield return new WaitForSeconds(50);

        for (float i = intensity; i >= 0; i -= Time.deltaTime / 10)
        {
            rain.RainIntensity = i;
            yield return null;
        }
        // The last loop step can stop just above zero, so the intensity is set to exactly 0.
        rain.RainIntensity = 0;
    }
}
