/*
 * xUnit tests drive the game's scripts through the Engine class. The constructor reloads the scene
 * before every test, and each test then builds the game or menu scene. It moves time forward with
 * Engine.Run for seconds or Engine.Frame for single frames, then checks component fields, UI fill
 * amounts and texts, animator parameters, renderers and render settings. The engine state is
 * static and shared, so tests must run one at a time. Some tests reload the scene partway through
 * so that a second scenario starts fresh.
 */
using System;
using System.Linq;
using RENNOTIA;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Each test starts from a scene load, as the game does; Localization stays, as in the game.
    public GameTests()
    {
        Engine.LoadScene();
    }

    /// <summary>
    /// Returns the first object of type T and throws if the scene has none, so each caller needs
    /// the scene to hold at least one.
    /// </summary>
    static T Find<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    [Fact]
    public void EnemyPatrolsStrikesAndDiesOnce()
    {
        Scenes.Game();
        var enemy = Find<EnemyAI>();
        var anim = enemy.GetComponent<Animator>();
        Vector3 start = enemy.transform.position;
        Engine.Run(0.04f);
        Assert.True(anim.parameters["isWalk"]);
        Assert.NotEqual(start, enemy.transform.position);

        // The test uses BackpackSystem.Instance's transform as the player's position, placing it
        // three units along +x from the enemy.
        BackpackSystem.Instance.transform.position = enemy.transform.position + new Vector3(3, 0, 0);
        Engine.Run(0.5f);
        // A forward vector with x above 0.3 means the enemy has turned toward the +x side, where
        // the player stands.
        Assert.True((enemy.transform.rotation * new Vector3(0, 0, 1)).x > 0.3f);
        Engine.Run(1.5f);
        // After the strike the player's health bar reads 0.8.
        Assert.Equal(0.8f, PlayerVitals.Instance.healthSlider.fillAmount, 0.001f);

        // Lowering curHealth by itself is expected to show the enemy's bar at 0.6 fill.
        enemy.curHealth -= 40;
        Assert.True(enemy.healthImg.gameObject.activeSelf);
        Assert.Equal(0.6f, enemy.health.fillAmount, 0.001f);
        // The bar hides again about two seconds after the last hit.
        Engine.Run(2.1f);
        Assert.False(enemy.healthImg.gameObject.activeSelf);

        int experience = ExperienceController.Instance.curExp;
        // These hits go past the fatal one, and the asserts require the meat and experience
        // rewards to be granted once only.
        enemy.curHealth -= 40;
        enemy.curHealth -= 40;
        enemy.curHealth -= 40;
        Assert.Equal(1, BackpackSystem.Instance.items[ItemType.MEAT]);
        Assert.Equal(experience + 1, ExperienceController.Instance.curExp);
        Assert.True(anim.parameters["Death"]);
        Assert.False(enemy.GetComponent<Collider>().enabled);
        // The dead enemy is removed from the scene within 4.1 seconds.
        Engine.Run(4.1f);
        Assert.Empty(Object.FindObjectsOfType<EnemyAI>());
    }

    [Fact]
    public void EnemyLeavesAPlayerInTheWaterAlone()
    {
        Scenes.Game();
        // With inWater set, three seconds next to the enemy cost no health, and the attack
        // parameter is never written.
        PlayerVitals.Instance.inWater = true;
        var enemy = Find<EnemyAI>();
        BackpackSystem.Instance.transform.position = enemy.transform.position + new Vector3(3, 0, 0);
        Engine.Run(3);
        Assert.Equal(1, PlayerVitals.Instance.healthSlider.fillAmount);
        Assert.False(enemy.GetComponent<Animator>().parameters.ContainsKey("isWalkAttack"));
    }

    [Fact]
    public void ExperienceAtTheThresholdRaisesTheLevel()
    {
        Scenes.Game();
        var experience = ExperienceController.Instance;
        // Level 1 needs 15 points, so 14 shows as "14/15". One more point raises the level to 2,
        // resets the count to 0 and sets the next threshold to 20.
        experience.curExp = 14;
        Assert.Equal("14/15", experience.expText.text);
        experience.curExp += 1;
        Assert.Equal(2, experience.curLvl);
        Assert.Equal("等级 2", experience.lvlText.text);
        Assert.Equal("0/20", experience.expText.text);
    }

    [Fact]
    public void SleepRunsTheDayFasterThenRefillsTheBars()
    {
        Scenes.Game();
        Engine.Frame();
        var day = DayNightCycle.Instance;
        var vitals = PlayerVitals.Instance;
        var sleep = Find<SleepSystem>();
        // Health, oxygen and hunger are lowered first so that the refill after sleep can be seen.
        vitals.TakeDamage();
        vitals.oxygenSlider.fillAmount = vitals.hungerSlider.fillAmount = 0.5f;
        float speed = day.speed, timeOfDay = day.timeOfDay;
        sleep.Sleep();
        Assert.False(vitals.gameObject.activeSelf);
        Assert.True(sleep.camSec.activeSelf);
        Engine.Run(3);
        // During sleep the day runs at 17 times its speed; for example, a speed of 0.1 moves
        // timeOfDay forward by 5.1 after 3 seconds.
        Assert.Equal(timeOfDay + 3 * speed * 17, day.timeOfDay, 0.05f);
        // The sun's x angle is timeOfDay / 24 * 360 - 90, so hour 6 gives 0 degrees and hour 12
        // gives 90.
        Assert.Equal(Quaternion.Euler(new Vector3(day.timeOfDay / 24 * 360 - 90, 0, 0)), day.transform.rotation);
        Assert.False(day.isSleeping);
        // By about 6.1 seconds the sleep has ended: speed is back, the vitals are shown again, the
        // second camera is off and all three bars are full.
        Engine.Run(3.1f);
        Assert.Equal("Sleep......", sleep.textSleep.text);
        Assert.Equal(speed, day.speed, 0.0001f);
        Assert.True(vitals.gameObject.activeSelf);
        Assert.False(sleep.camSec.activeSelf);
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { vitals.healthSlider.fillAmount, vitals.oxygenSlider.fillAmount, vitals.hungerSlider.fillAmount });
        // Ten seconds later the label reads "Sleep" and isSleeping is true again.
        Engine.Run(10);
        Assert.Equal("Sleep", sleep.textSleep.text);
        Assert.True(day.isSleeping);
    }

    [Fact]
    public void WeatherRainsFlashesAndFogs()
    {
        Scenes.Game();
        Engine.Frame();
        var weather = WeatherController.Instance;
        weather.type = WeatherType.RAIN;
        // Rain intensity climbs to about 0.25 after 5 seconds and 0.5 by 60 seconds, then drops to
        // 0 by 66 seconds.
        Engine.Run(5);
        Assert.InRange(weather.rain.RainIntensity, 0.24f, 0.26f);
        Engine.Run(55);
        Assert.InRange(weather.rain.RainIntensity, 0.49f, 0.5f);
        Engine.Run(6);
        Assert.Equal(0, weather.rain.RainIntensity);
        Engine.Run(14.1f);
        // After 80.1 seconds the timer sits within one second below delay.
        Assert.InRange(weather.timer, weather.delay - 1, weather.delay);

        // Reloading the scene clears the rain so the storm starts from a fresh state.
        Engine.LoadScene();
        Scenes.Game();
        Engine.Frame();
        WeatherController.Instance.type = WeatherType.STORM;
        Engine.Run(0.1f);
        // The flash is the only renderer whose name ends in "(Clone)", meaning it was instantiated
        // at run time, and its tint alpha falls between 0.3 and 1.
        var flash = Object.FindObjectsOfType<Renderer>().Single(r => r.gameObject.name.EndsWith("(Clone)"));
        Assert.InRange(flash.materials[0].colors["_TintColor"].a, 0.3f, 1);
        Engine.Run(0.5f);
        // Half a second later the flash is gone and only the three scene renderers are left.
        Assert.Equal(3, Object.FindObjectsOfType<Renderer>().Length);

        Engine.LoadScene();
        Scenes.Game();
        Engine.Frame();
        weather = WeatherController.Instance;
        weather.type = WeatherType.FOG;
        Engine.Run(0.1f);
        // Fog sets white with an end distance of 30 at once, and the distance returns to 500
        // before the delay runs out.
        Assert.Equal(30, RenderSettings.fogEndDistance);
        Assert.Equal(Color.white, RenderSettings.fogColor);
        Engine.Run(weather.delay - 10);
        Assert.Equal(500, RenderSettings.fogEndDistance);
    }

    [Fact]
    public void LanguagesRetranslateAndFallBackToEnglish()
    {
        Scenes.Menu();
        Engine.Frame();
        var localization = Localization.Instance;
        localization.ChangeLanguage(SystemLanguage.German);
        Assert.Equal(3, localization.langId);
        // German is langId 3. "Spielen" is translated, while "More games" stays in English as the
        // fallback.
        Assert.Equal(new[] { "Spielen", "More games" }, Object.FindObjectsOfType<Text>().Select(t => t.text));

        Engine.LoadScene();
        Scenes.Game();
        Engine.Frame();
        // Localization survives the scene load as the same single instance and translates the new
        // scene's text.
        Assert.Same(localization, Localization.Instance);
        Assert.Single(Object.FindObjectsOfType<Localization>());
        Assert.Equal("Rucksack", Object.FindObjectsOfType<LocalTranslate>().Single().GetComponent<Text>().text);
    }

    [Fact]
    public void MenuCyclesLanguagesWithTheirFlags()
    {
        Scenes.Menu();
        var camera = Find<MoveCamMenu>().transform;
        Vector3 start = camera.position;
        // Starting from English makes the cycle predictable. Previous wraps to Japanese at sprite
        // 5, and two Next calls pass English on the way to Russian at sprite 1.
        Localization.Instance.ChangeLanguage(SystemLanguage.English);
        Engine.Frame();
        var menu = Find<MainMenu>();
        menu.PrevLanguage();
        Assert.Equal(SystemLanguage.Japanese, Localization.Instance.language);
        Assert.Same(menu.langSprites[5], menu.langImage.sprite);
        Assert.Same(menu.langSprites[5], menu.langImageMini.sprite);
        menu.NextLanguage();
        menu.NextLanguage();
        Assert.Equal(SystemLanguage.Russian, Localization.Instance.language);
        Assert.Same(menu.langSprites[1], menu.langImage.sprite);

        var button = Find<PlayButtonSound>();
        button.PlaySound();
        Assert.Same(button.clip, button.btnSource.played.Single());
        menu.OpenURL("https://example.org/");
        Assert.Equal("https://example.org/", Application.openedURL);
        Engine.Run(1);
        // The menu camera moves one unit over one second.
        Assert.Equal(1, Vector3.Distance(start, camera.position), 0.01f);
    }

    [Fact]
    public void OnlyThePlayerOnTheKeyOpensTheChest()
    {
        Scenes.Game();
        Engine.Frame();
        var key = Find<Key>();
        var chest = Find<Chest>();
        // An enemy standing on the key does not set isKey; only the player does.
        Find<EnemyAI>().transform.position = key.transform.position;
        Engine.Frame();
        Assert.False(chest.isKey);
        BackpackSystem.Instance.transform.position = key.transform.position;
        Engine.Frame();
        Assert.True(chest.isKey);
        // Opening the chest turns the lid child to -130 degrees on z and removes the key.
        Assert.Equal(Quaternion.Euler(new Vector3(0, 0, -130)), chest.transform.GetChild(0).GetChild(2).localRotation);
        Assert.Empty(Object.FindObjectsOfType<Key>());
    }

    [Fact]
    public void HelpersFaceFollowAndBob()
    {
        Scenes.Game();
        var coin = Find<UpAndDown>().transform;
        float height = coin.position.y;
        // The bob matches height + 0.25 * sin(2t): at t = π/4 it is +0.25, and at t = 3π/4 it is
        // -0.25.
        Engine.Run(MathF.PI / 4);
        Assert.Equal(height + 0.25f, coin.position.y, 0.01f);
        Engine.Run(MathF.PI / 2);
        Assert.Equal(height - 0.25f, coin.position.y, 0.01f);

        Transform player = BackpackSystem.Instance.transform;
        player.position = new Vector3(4, 1, 8);
        while (Time.frameCount % 10 != 9) Engine.Frame();
        var marker = Find<MoveToPlayer>().transform;
        Engine.Frame();
        Assert.Equal(new Vector3(4, 0, 8), marker.position);
        player.position = new Vector3(-4, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(4, 0, 8), marker.position);

        var lamp = Find<LightLook>().transform;
        Vector3 facing = lamp.rotation * new Vector3(0, 0, 1);
        // The lamp's forward vector must match the flat direction to the player, with y dropped.
        Vector3 toPlayer = (player.position - lamp.position) with { y = 0 };
        Assert.Equal(0, Vector3.Distance(toPlayer / toPlayer.magnitude, facing), 0.001f);
    }

    [Fact]
    public void InfoBarIsDrawnOnEveryGuiPass()
    {
        Scenes.Game();
        Engine.Run(0.04f);
        // Each GUI pass draws a 45-pixel box along the bottom of the screen and one info label
        // inside it.
        Assert.Equal(new[]
        {
            ("Box", new Rect(0, Screen.height - 45, Screen.width, 45), ""),
            ("Label", new Rect(10, Screen.height - 35, Screen.width, 50), "INFO: Moving the Character with keyboard arrows.")
        }, GUI.drawn);
    }
}
