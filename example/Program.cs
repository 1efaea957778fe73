// The start: plays the menu scene and then the game scene as the Unity editor's play mode would,
// does what a player does, and prints what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENNOTIA;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Invariant formatting keeps a decimal point in every F2 number and vector printed below. Only
// CurrentCulture changes, so Application.systemLanguage, which reads the UI culture, still reports
// the machine's language.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Each watch is a label and a getter that Play reads after every frame. shown keeps the last text
// printed for each label, so only changes print. flashes gathers, once each, objects with a
// Renderer whose name ends in (Clone).
var watches = new List<(string label, Func<object> value)>();
var shown = new Dictionary<string, string>();
var flashes = new HashSet<GameObject>();

Console.WriteLine("== Menu (this machine's language: " + Application.systemLanguage + ")");
// Awake runs as each component is added; Start waits for the first frame Play runs.
Scenes.Menu();
var menu = Find<MainMenu>();
var button = Find<PlayButtonSound>();
var menuCamera = Find<MoveCamMenu>().transform;
// Read before any frame runs, so the watch measures movement from where the scene put the camera.
Vector3 cameraStart = menuCamera.position;
// The ?. gives an empty name while a flag image has no sprite.
watches.Add(("language", () => $"{Localization.Instance.language}, flags {menu.langImage.sprite?.name} {menu.langImageMini.sprite?.name}, texts: {Texts()}"));
watches.Add(("link opened", () => Application.openedURL));
watches.Add(("sounds played", () => string.Join(" ", button.btnSource.played.Select(clip => clip.name))));
watches.Add(("menu camera's distance from its start", () => (menuCamera.position - cameraStart).magnitude.ToString("F2")));
// One second is 50 frames of 0.02 s; the first frame runs every Start.
Play(1);
Press("Next language", menu.NextLanguage);
Press("Next language", menu.NextLanguage);
Press("Previous language", menu.PrevLanguage);
while (Localization.Instance.langId > 0) Press("Previous language", menu.PrevLanguage);
// The loop above has brought langId to 0, so this press goes back from the first language.
Press("Previous language, from the first", menu.PrevLanguage);
Press("More games", () => menu.OpenURL("https://example.org/more-games"));
Press("Play", button.PlaySound);
Console.WriteLine("menu camera at " + menuCamera.position);

Console.WriteLine("== Game");
// Every menu object not kept by DontDestroyOnLoad is destroyed. The watches point at menu objects,
// so they are removed, and shown is emptied so that every game watch prints on its first frame.
Engine.LoadScene();
watches.Clear();
shown.Clear();
Scenes.Game();
// The player is the object that carries BackpackSystem.
var player = BackpackSystem.Instance.transform;
var vitals = PlayerVitals.Instance;
var enemy = Find<EnemyAI>();
var experience = ExperienceController.Instance;
var day = DayNightCycle.Instance;
var sleep = Find<SleepSystem>();
var weather = WeatherController.Instance;
var chest = Find<Chest>();
watches.Add(("texts", () => Texts()));
// Prints gone once no live EnemyAI is left; otherwise it lists each Animator parameter's last
// value.
watches.Add(("enemy", () => Object.FindObjectsOfType<EnemyAI>().Length == 0 ? "gone" : string.Join(", ", enemy.GetComponent<Animator>().parameters.Select(p => p.Key + " " + p.Value))));
watches.Add(("enemy's health bar", () => enemy.healthImg.gameObject.activeSelf ? enemy.health.fillAmount.ToString("F2") : "hidden"));
watches.Add(("player's bars (health, oxygen, hunger)", () => $"{vitals.healthSlider.fillAmount:F1} {vitals.oxygenSlider.fillAmount:F1} {vitals.hungerSlider.fillAmount:F1}"));
watches.Add(("backpack", () => string.Join(", ", BackpackSystem.Instance.items.Select(i => i.Key + " " + i.Value))));
watches.Add(("experience", () => $"{experience.lvlText.text}, {experience.expText.text}, fill {experience.fillExp.fillAmount:F2}"));
watches.Add(("sleep", () => $"player active {player.gameObject.activeSelf}, sleep camera active {sleep.camSec.activeSelf}, canvases {sleep.mainCanvas.enabled}/{sleep.secCanvas.enabled}, day speed {day.speed:F1}, isSleeping {day.isSleeping}, label {sleep.textSleep.text}"));
watches.Add(("chest", () => $"isKey {chest.isKey}, key {(Object.FindObjectsOfType<Key>().Length == 0 ? "gone" : "there")}, hinge turned {chest.transform.GetChild(0).GetChild(2).localRotation.Equals(Quaternion.Euler(new Vector3(0, 0, -130)))}"));
Play(2);
Console.WriteLine("the enemy patrols from (20, 0, 0) to " + enemy.transform.position);
// Five units along x, the same number as the radius the scene gives the enemy.
Press("the player walks up to the enemy", () => player.position = enemy.transform.position + new Vector3(5, 0, 0));
Play(4);
// curHealth is lowered directly, so three hits of 40 take 120 from a maximum of 100.
Press("hit the enemy", () => enemy.curHealth -= 40);
Play(1);
Press("hit the enemy", () => enemy.curHealth -= 40);
Play(3);
Press("hit the enemy", () => enemy.curHealth -= 40);
Play(4.5f);
Press("gain 14 experience", () => experience.curExp += 14);
Console.WriteLine($"time of day {day.timeOfDay:F2}, sun turned to {day.transform.rotation * new Vector3(0, 0, 1)}");
Press("Sleep", sleep.Sleep);
Play(3);
Console.WriteLine($"time of day {day.timeOfDay:F2} (asleep)");
Play(4);
Console.WriteLine($"time of day {day.timeOfDay:F2} (awake)");
Play(10);
Press("the player walks onto the key", () => player.position = Find<Key>().transform.position);
Play(1);
Press("the player walks to (4, 0, 8)", () => player.position = new Vector3(4, 0, 8));
Play(0.2f);
Console.WriteLine("lamp facing " + Find<LightLook>().transform.rotation * new Vector3(0, 0, 1) + ", marker at " + Find<MoveToPlayer>().transform.position);
var coin = Find<UpAndDown>().transform;
// Play runs as the loop's step, after each print, so the four heights come 0.4 s (20 frames)
// apart.
for (int i = 0; i < 4; i++, Play(0.4f)) Console.WriteLine("coin at height " + coin.position.y.ToString("F2"));
// GUI.drawn holds only what the last frame's OnGUI pass drew.
foreach (var (kind, position, text) in GUI.drawn) Console.WriteLine($"info bar: {kind} {position} \"{text}\"");
Play(40);
for (int i = 0; i < 17; i++, Play(10))
    Console.WriteLine($"{Time.time,7:F2}s weather {weather.type}, rain {weather.rain.RainIntensity:F2}, lightning flashes so far {flashes.Count}, fog end {RenderSettings.fogEndDistance} {RenderSettings.fogColor}");

// The time is rounded to whole frames: Play(4.5f) runs 225 frames, Play(0.2f) runs 10 and
// Play(Time.deltaTime) runs 1.
void Play(float seconds)
{
    for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
    {
        Engine.Frame();
        // The scan runs after every frame, so a clone that lasts only a few frames is still
        // counted.
        foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>())
            if (renderer.gameObject.name.EndsWith("(Clone)")) flashes.Add(renderer.gameObject);
        foreach (var (label, value) in watches)
        {
            // A getter that gives null prints as an empty text. A label with no entry in shown
            // always prints.
            string now = value()?.ToString();
            if (shown.TryGetValue(label, out string before) && before == now) continue;
            shown[label] = now;
            Console.WriteLine($"{Time.time,7:F2}s {label}: {now}");
        }
    }
}

// The action runs between frames, and one frame follows so its effects reach the watches and print
// under its > line.
void Press(string what, Action action)
{
    Console.WriteLine("> " + what);
    action();
    Play(Time.deltaTime);
}

// Joins the Text of every live LocalTranslate, in the order the objects were made.
static string Texts() => string.Join(" | ", Object.FindObjectsOfType<LocalTranslate>().Select(t => t.GetComponent<Text>().text));

// Throws IndexOutOfRangeException when no active object has a T.
static T Find<T>() where T : Object => Object.FindObjectsOfType<T>()[0];
