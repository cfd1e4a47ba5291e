/*
 * Builds both scenes in code. Register puts the menu builder at build index 0 and the game builder
 * at 1, and Engine runs one whenever a load is pending. The game builder makes the curves, three
 * curve panels, the UI pieces and a PlayerController, and fills their serialized fields by
 * reflection. Engine sends Awake and OnEnable only after the builder returns, so the scripts wake
 * up already wired. The static fields are what Program and the tests read the screen from, and
 * each build reassigns only its own.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: builds the menu and game scenes in code, as Unity builds them from their saved files.
public static class Scenes
{
    /// <summary>
    /// Reused by each game build: slot i holds the panel that Program.Slider finds for index i.
    /// </summary>
    public static readonly CurvePanel[] panels = new CurvePanel[3];
    public static readonly GameObject[] celebrations = new GameObject[4];
    public static LevelLoader loader;
    public static Text highScore, score, popup, total;
    public static Image chrono;
    public static GameObject endScreen;
    public static LineRenderer targetLine, playerLine;

    public static void Register()
    {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Game;
    }

    static void Menu()
    {
        highScore = new GameObject("High score").AddComponent<Text>();
        highScore.gameObject.AddComponent<HighScore>();
        loader = new GameObject("Play and Quit buttons").AddComponent<LevelLoader>();
    }

    static void Game()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        // The target curve starts with no sine values; the player curve starts with three default
        // ones, as many as there are panels.
        SinusoidRenderer target = Curve("Target", new SinValues[0]);
        SinusoidRenderer player = Curve("Player", new[] { new SinValues(), new SinValues(), new SinValues() });
        targetLine = target.GetComponent<LineRenderer>();
        playerLine = player.GetComponent<LineRenderer>();
        // The only CanvasGroup this builder creates, so it is the one Program.Interactable finds.
        new GameObject("Controls").AddComponent<CanvasGroup>();
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = new GameObject("Curve panel " + i).AddComponent<CurvePanel>();
            panels[i].index = i;
            Set(panels[i], "panel", panels[i].transform);
            // Hidden points sit 300 to the left of the shown ones, and rows step down by 150:
            // panel 2's points are at (-300, -150) and (0, -150).
            Set(panels[i], "hiddenPoint", Point("Hidden point " + i, new Vector3(-300f, 150f - 150f * i, 0f)));
            Set(panels[i], "shownPoint", Point("Shown point " + i, new Vector3(0f, 150f - 150f * i, 0f)));
            Set(panels[i], "movementCurveShow", Linear());
            Set(panels[i], "movementCurveHide", Linear());
        }
        chrono = new GameObject("Chrono").AddComponent<Image>();
        score = new GameObject("Score").AddComponent<Text>();
        popup = new GameObject("Popup").AddComponent<Text>();
        popup.gameObject.SetActive(false);
        endScreen = new GameObject("End screen");
        endScreen.SetActive(false);
        total = new GameObject("End panel").AddComponent<Text>();
        Celebrations celebration = new GameObject("Celebrations").AddComponent<Celebrations>();
        for (int i = 0; i < celebrations.Length; i++)
        {
            celebrations[i] = new GameObject("Celebration " + i);
            celebrations[i].SetActive(false);
        }
        celebration.images = celebrations;
        new GameObject("Grid").AddComponent<GridRenderer>();

        PlayerController controller = new GameObject("Player controller").AddComponent<PlayerController>();
        controller.playerCurve = player;
        Set(controller, "targetCurve", target);
        // Red at one end and green at the other; the tests expect the player line to go from red
        // to green as it matches the target.
        Set(controller, "curveColor", Colors(new Color(1f, 0f, 0f), new Color(0f, 1f, 0f)));
        Set(controller, "chrono", chrono);
        Set(controller, "controllers", panels);
        Set(controller, "totalScoreText", score);
        Set(controller, "popup", popup);
        // The popup's scale falls from 1 at time 0 to 0.5 at time 1, and its colour gradient below
        // fades white to transparent white.
        Set(controller, "popupScale", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.5f)));
        Set(controller, "popupRotation", Linear());
        Set(controller, "popupMovement", Linear());
        Set(controller, "popupColor", Colors(new Color(1f, 1f, 1f), new Color(1f, 1f, 1f, 0f)));
        Set(controller, "popupStart", Point("Popup start", new Vector3(500f, 0f, 0f)));
        Set(controller, "popupEnd", score.transform);
        Set(controller, "endGameScreen", endScreen.transform);
        Set(controller, "endGamePanel", total.transform);
        Set(controller, "endGameAnimation", Linear());
        Set(controller, "totalScoreEndText", total);
        // Replaces the menu's loader, so once a game is built the menu and play inputs go to this
        // end screen loader.
        loader = new GameObject("End screen buttons").AddComponent<LevelLoader>();
    }

    static SinusoidRenderer Curve(string name, SinValues[] values)
    {
        GameObject curve = new GameObject(name);
        curve.AddComponent<LineRenderer>();
        SinusoidRenderer renderer = curve.AddComponent<SinusoidRenderer>();
        renderer.curvesValues = values;
        renderer.animCurve = Linear();
        return renderer;
    }

    static Transform Point(string name, Vector3 position)
    {
        Transform point = new GameObject(name).transform;
        point.position = position;
        return point;
    }

    static AnimationCurve Linear()
    {
        return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    }

    static Gradient Colors(Color start, Color end)
    {
        return new Gradient { colorKeys = new[] { new GradientColorKey(start, 0f), new GradientColorKey(end, 1f) } };
    }

    // Sets a serialized field, private or public, as Unity's scene loading does.
    static void Set(object target, string field, object value)
    {
        // A misspelt field name makes GetField return null and this line throw
        // NullReferenceException. Each name must match a field declared on the target's own type,
        // because private fields of base classes are not found this way.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
