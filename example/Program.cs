/*
 * Runs the game from a console: each typed command becomes a call into the game's scripts through
 * the objects that Scenes keeps, and the engine is then stepped in fixed 0.02-second frames, so
 * "wait S" stands for S seconds of play. The play, menu and quit commands go to the current
 * scene's level loader. Finish and the sliders act only while the controls' CanvasGroup is
 * interactable. Each screen summary is read back from the same Scenes references.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: loads the menu, then turns each typed line into one UI input, runs frames and prints what the screen shows.
public static class Program
{
    const float step = 0.02f;
    const string inputs = "Inputs: play | menu | quit | amplitude N V | frequency N V | phase N V | finish | wait S (N: curve panel 0 to 2)";

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only records the index; this first Frame builds the menu and sends its Awake,
        // OnEnable, Start and Update before anything is described.
        Engine.Frame(step);
        System.Console.WriteLine(Describe());
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            Input(line);
            if (Application.quitting)
                return;
            System.Console.WriteLine(Describe());
        }
    }

    // Delivers one input as Unity's event system would, then runs its frames.
    public static void Input(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Without a valid wait one frame runs; a wait whose number fails to parse sets seconds to
        // 0, falls to default, and still runs one frame.
        float seconds = step;
        switch (words.FirstOrDefault())
        {
            case "play":
                Scenes.loader.LoadScene(1);
                break;
            case "menu":
                Scenes.loader.LoadScene(0);
                break;
            case "quit":
                Scenes.loader.Quit();
                break;
            case "wait" when words.Length == 2 && Number(words[1], out seconds):
                break;
            case "finish":
                if (Interactable())
                    PlayerController.instance.Finish();
                break;
            // A malformed slider input fails the guard and falls to default; a valid one while the
            // controls are locked gives a null panel, so the value is dropped.
            case "amplitude" when Slider(words, SinValues.amplitudeMin, SinValues.amplitudeMax, out CurvePanel panel, out float value):
                panel?.UpdateAmplitude(value);
                break;
            case "frequency" when Slider(words, SinValues.frequencyMin, SinValues.frequencyMax, out CurvePanel panel, out float value):
                panel?.UpdateFrequency(value);
                break;
            case "phase" when Slider(words, SinValues.phaseMin, SinValues.phaseMax, out CurvePanel panel, out float value):
                panel?.UpdatePhase(value);
                break;
            default:
                System.Console.WriteLine(inputs);
                break;
        }
        // Rounds seconds to whole frames, with at least one. For example, wait 3 gives 150 frames,
        // wait 0.01 gives 0.5, which Math.Round takes to 0 and so to 1, and a negative wait also
        // runs 1.
        for (int i = System.Math.Max(1, (int)System.Math.Round(seconds / step)); i > 0; i--)
            Engine.Frame(step);
    }

    // Reads "N V" for a curve panel's slider; the panel is null while the controls aren't interactable.
    static bool Slider(string[] words, float min, float max, out CurvePanel panel, out float value)
    {
        panel = null;
        if (words.Length != 3 || !int.TryParse(words[1], out int index) || index < 0 || index >= Scenes.panels.Length || !Number(words[2], out value))
        {
            value = 0f;
            return false;
        }
        // Out-of-range values are clamped, not refused: an amplitude above amplitudeMax becomes
        // amplitudeMax.
        value = Mathf.Clamp(value, min, max);
        if (Interactable())
            panel = Scenes.panels[index];
        return true;
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static bool Interactable()
    {
        // Takes the first active CanvasGroup; the menu has none, so there finish and the sliders
        // do nothing.
        CanvasGroup controls = Object.FindObjectOfType<CanvasGroup>();
        return controls != null && controls.interactable;
    }

    static string Describe()
    {
        // An active PlayerController marks the game scene; without one, only the menu's high score
        // text is read.
        if (Object.FindObjectOfType<PlayerController>() == null)
            return "Menu. " + Scenes.highScore.text + ". Buttons: play, quit";
        Color colour = Scenes.playerLine.material.GetColor("_EmissionColor");
        int celebration = System.Array.FindIndex(Scenes.celebrations, c => c.activeSelf);
        string screen = string.Format(CultureInfo.InvariantCulture,
            "Score {0}. Chrono {1:F2}. Curve panels shown: {2}. Celebration: {3}.\nPlayer curve colour: red {4:F2}, green {5:F2}, blue {6:F2}.",
            Scenes.score.text, Scenes.chrono.fillAmount, string.Join(" ", Scenes.panels.Where(p => p.active).Select(p => p.index)),
            celebration < 0 ? "none" : celebration.ToString(), colour.r, colour.g, colour.b);
        if (Scenes.popup.gameObject.activeSelf)
            screen += "\nPopup: " + Scenes.popup.text;
        if (Scenes.endScreen.activeSelf)
            screen += "\nGame over. Total: " + Scenes.total.text + ". Buttons: play, menu";
        return screen;
    }
}
