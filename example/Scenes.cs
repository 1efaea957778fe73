/*
 * Builds the menu and the game as plain GameObjects. Make registers each object, and AddComponent
 * runs the init lambda with the inspector's values before Awake; Start waits for the first frame.
 * Program calls Menu, then Engine.LoadScene, then Game, and reaches these objects through
 * FindObjectsOfType or the scripts' Instance properties.
 */
using System;
using DigitalRuby.RainMaker;
using RENNOTIA;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as the Unity editor holds them: their objects, components and inspector
/// values.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        // Added first, so its Awake runs before that of any other component in the scene, since
        // AddComponent calls Awake at once.
        Make("Localization").AddComponent<Localization>();
        Translated("Play", "Играть", "Jogar", "Spielen", "Gioca", "プレイ");
        // Only English and Russian are given; the other four texts are empty strings.
        Translated("More games", "Ещё игры", "", "", "", "");
        // Program takes this starting point, (0, 2, -10), as the camera's start and watches how
        // far it moves.
        Make("MenuCamera", 0, 2, -10).AddComponent<MoveCamMenu>();
        var button = Make("PlayButton");
        var source = button.AddComponent<AudioSource>();
        // btnSource is the AudioSource on the same object, whose played list Program prints.
        button.AddComponent<PlayButtonSound>(p => { p.btnSource = source; p.clip = new AudioClip { name = "click" }; });
        Make("MainMenu").AddComponent<MainMenu>(m =>
        {
            m.languages = new[] { SystemLanguage.English, SystemLanguage.Russian, SystemLanguage.Portuguese, SystemLanguage.German, SystemLanguage.Italian, SystemLanguage.Japanese };
            // The flags follow the same order as languages, so index 0 is English with flag_en,
            // index 1 Russian with flag_ru, and so on.
            m.langSprites = Array.ConvertAll(new[] { "en", "ru", "pt", "de", "it", "ja" }, lang => new Sprite { name = "flag_" + lang });
            m.langImage = Ui<Image>("LangImage");
            m.langImageMini = Ui<Image>("LangImageMini");
        });
    }

    public static void Game()
    {
        Make("Localization").AddComponent<Localization>();
        Translated("Backpack", "Рюкзак", "Mochila", "Rucksack", "Zaino", "バックパック");
        RenderSettings.fogColor = new Color(0, 0.5f, 0.5f, 1);
        RenderSettings.fogEndDistance = 500;

        var player = Make("Player");
        // The collider keeps the default radius of 0.5, so the player touches another collider of
        // that radius within 1 unit.
        player.tag = "Player";
        player.AddComponent<Collider>();
        // The player stands at the origin, so the head's local offset is also (0, 1.7, 0).
        Make("Head", 0, 1.7f, 0, player.transform);
        player.AddComponent<BackpackSystem>();
        player.AddComponent<PlayerVitals>(v => { v.healthSlider = Ui<Image>("Health"); v.oxygenSlider = Ui<Image>("Oxygen"); v.hungerSlider = Ui<Image>("Hunger"); });

        var enemy = Make("Enemy", 20, 0, 0);
        enemy.AddComponent<Collider>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        // The parent is set before the position, so (20, 2.5, 0) is a world position and becomes a
        // local offset of (0, 2.5, 0).
        var bar = Make("EnemyHealth", 20, 2.5f, 0, enemy.transform).AddComponent<Image>();
        enemy.AddComponent<EnemyAI>(e => { e.maxHealth = 100; e.timerChangePoint = 4; e.radius = 5; e.healthImg = bar.transform; e.health = bar; });

        Make("Experience").AddComponent<ExperienceController>(e => { e.fillExp = Ui<Image>("ExpFill"); e.expText = Ui<Text>("ExpText"); e.lvlText = Ui<Text>("LvlText"); });

        var rain = Make("Rain").AddComponent<RainScript>();
        // The three lightning objects are named Lightning1 to Lightning3, so Program's (Clone)
        // scan leaves them out.
        Make("Weather").AddComponent<WeatherController>(w => { w.rain = rain; w.delay = 70; w.lightPref = Array.ConvertAll(new[] { 1, 2, 3 }, Lightning); });

        // A day of 240 s, from eight in the morning.
        Make("Sun").AddComponent<DayNightCycle>(d => { d.speed = 0.1f; d.timeOfDay = 8; });
        // Made inactive, so its components are not live and FindObjectsOfType skips them until
        // something calls SetActive(true).
        var camSec = Make("SleepCamera");
        camSec.AddComponent<Camera>();
        camSec.SetActive(false);
        Make("SleepSystem").AddComponent<SleepSystem>(s =>
        {
            s.mainCanvas = Make("MainCanvas").AddComponent<Canvas>();
            // The init runs before Awake, so the sleep canvas is already off when the scene
            // starts.
            s.secCanvas = Make("SleepCanvas").AddComponent<Canvas>(c => c.enabled = false);
            s.camSec = camSec;
            s.player = player;
            s.textSleep = Ui<Text>("SleepLabel");
            // Set after AddComponent has given every public string field an empty string.
            s.textSleep.text = "Sleep";
            s.mainCamera = Make("MainCamera", 0, 3, -6).AddComponent<Camera>();
        });

        var chest = Make("Chest", 2, 0, -12).AddComponent<Chest>();
        var lid = Make("Lid", 2, 1, -12, chest.transform);
        // The chest holds Lid, which holds LidPart0 to LidPart2, all at (2, 1, -12); Program reads
        // LidPart2 as GetChild(0).GetChild(2).
        for (int i = 0; i < 3; i++) Make("LidPart" + i, 2, 1, -12, lid.transform);
        // The key lies 10 units from the player's start, so the two colliders only meet once the
        // player is moved onto it.
        var key = Make("Key", 0, 0, -10);
        key.AddComponent<Collider>();
        key.AddComponent<Key>(k => k.chest = chest);

        Make("Lamp", 5, 4, 5).AddComponent<LightLook>();
        Make("PlayerMarker").AddComponent<MoveToPlayer>();
        Make("Coin", -3, 1, 3).AddComponent<UpAndDown>(u => { u.speed = 2; u.height = 1; });
        Make("InfoBar").AddComponent<GUIUtils>();
    }

    /// <summary>
    /// The parent comes first so that x, y, z are world coordinates, which the position setter
    /// turns into local ones.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var obj = new GameObject(name);
        if (parent != null) obj.transform.SetParent(parent);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static T Ui<T>(string name) where T : Component, new()
    {
        return Make(name).AddComponent<T>();
    }

    /// <summary>
    /// The object is named after the English text, and its Text starts empty.
    /// </summary>
    static void Translated(string english, string russian, string portuguese, string german, string italian, string japanese)
    {
        Ui<Text>(english).gameObject.AddComponent<LocalTranslate>(t =>
        {
            t.English = english;
            t.Russian = russian;
            t.Portuguese = portuguese;
            t.German = german;
            t.Italian = italian;
            t.Japanese = japanese;
        });
    }

    static GameObject Lightning(int number)
    {
        var lightning = Make("Lightning" + number);
        lightning.AddComponent<Renderer>().materials = new[] { new Material { name = "Lightning" } };
        return lightning;
    }
}
