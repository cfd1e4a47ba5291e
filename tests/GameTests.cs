/*
 * Checks the game end to end through Program's console inputs and the stub engine's frames,
 * reading results from the objects that Scenes keeps. Play seeds the random generator, precomputes
 * the first five targets and starts level 1, so a test can match each level's target through panel
 * 0's sliders. The tests that play call Scenes.Register again, because one test replaces the scene
 * builders.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Seed 1's first target is far from a flat curve, and far from its second target.
    const int seed = 1;

    [Fact]
    public void CurvesAreRemappedOnlyWhenTheyPeakOver250()
    {
        SinusoidRenderer curve = new GameObject("Curve").AddComponent<SinusoidRenderer>();
        SinValues full = new SinValues(1f, 1f, 0f);
        // Two full curves add up to a peak of 500, above 250, so remapping halves every point and
        // the result matches one full curve to two decimals.
        curve.curvesValues = new[] { full, full };
        float[] remapped = curve.CalculatePoints();
        Assert.Equal(250f, remapped.Max(), 3);
        Assert.All(Enumerable.Range(0, 1000), i => Assert.Equal(Sinusoid.GetValueAtTime(i, full), remapped[i], 2));

        // Peaks at 0.4 × 250 = 100, under the limit, so the points must equal the plain values
        // exactly.
        SinValues small = new SinValues(0.4f, 2f, 0.25f);
        curve.curvesValues = new[] { small };
        Assert.Equal(Enumerable.Range(0, 1000).Select(i => Sinusoid.GetValueAtTime(i, small)), curve.CalculatePoints());
        // At t = 100 the angle is 2π·0.4 − π/2 = 0.3π, so the value is 100·cos(0.3π), about 58.78.
        Assert.Equal(0.4f * 250f * Mathf.Cos(2f * Mathf.PI * 0.002f * 100f - 2f * Mathf.PI * 0.25f), Sinusoid.GetValueAtTime(100f, small), 3);
    }

    [Fact]
    public void StockageSurvivesTheNextSceneForRecup()
    {
        Recup recup = null;
        // Loading scene 1 removes every object not marked DontDestroyOnLoad, and this test puts
        // Stockage through that removal.
        Engine.scenes[0] = () => new GameObject("Stockage").AddComponent<Stockage>();
        Engine.scenes[1] = () => recup = new GameObject("Value").AddComponent<Text>().gameObject.AddComponent<Recup>();
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
        SceneManager.LoadScene(1);
        Engine.Frame(0.02f);
        recup.LoadValue();
        Assert.Equal("200", recup.GetComponent<Text>().text);
    }

    [Fact]
    public void ALevelStartsWithATargetOnePanelAndA30SecondTimer()
    {
        Play();
        Assert.True(Scenes.targetLine.positions.Select(p => p.y).Distinct().Count() > 1);
        Assert.Equal(new[] { true, false, false }, Scenes.panels.Select(p => p.active));
        // A 30-second timer loses a tenth in 3 seconds, so the fill drops from about 1 to about
        // 0.9.
        Assert.InRange(Scenes.chrono.fillAmount, 0.99f, 1f);
        Program.Input("wait 3");
        Assert.InRange(Scenes.chrono.fillAmount, 0.89f, 0.91f);
    }

    [Fact]
    public void SlidersReshapeThePlayerCurveAndItsColour()
    {
        SinValues target = Play()[0];
        Color before = Scenes.playerLine.material.GetColor("_EmissionColor");
        foreach (string input in Inputs(target))
        {
            Vector3[] shape = Scenes.playerLine.positions.ToArray();
            Program.Input(input);
            Assert.NotEqual(shape, Scenes.playerLine.positions);
        }
        // The test expects curveColor's red end before the slider inputs and its green end once
        // they match the target.
        Assert.Equal(new Color(3f, 0f, 0f, 3f), before);
        Assert.Equal(new Color(0f, 3f, 0f, 3f), Scenes.playerLine.material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void AFullMatchScoresAndStartsTheNextLevel()
    {
        SinValues target = Play()[0];
        foreach (string input in Inputs(target))
            Program.Input(input);
        Program.Input("finish");
        Program.Input("finish"); // the controls are locked now: a second finish doesn't score again
        // Half a second after finishing, the best celebration image and the "+1000" popup show and
        // panel 0 is hidden. The score reads 1000 two seconds later, and panel 0 is back after 6
        // seconds in all, the same wait that Match uses.
        Program.Input("wait 0.5");
        Assert.Equal(3, System.Array.FindIndex(Scenes.celebrations, c => c.activeSelf));
        Assert.True(Scenes.popup.gameObject.activeSelf);
        Assert.Equal("+1000", Scenes.popup.text);
        Assert.False(Scenes.panels[0].active);
        Program.Input("wait 2");
        Assert.Equal("1000", Scenes.score.text);
        Program.Input("wait 3.5");
        Assert.True(Scenes.panels[0].active);
        Assert.InRange(Scenes.chrono.fillAmount, 0.9f, 0.99f);
    }

    [Fact]
    public void GameOverKeepsOnlyAHigherTotalAsTheHighScore()
    {
        // The stored high score is set directly; the first game's 1000 beats 500 and must replace
        // it, while the second game's 0 must leave 1000.
        PlayerPrefsManagement.highScore = 500f;
        Match(Play()[0]);
        Program.Input("wait 36");
        Assert.True(Scenes.endScreen.activeSelf);
        Assert.Equal("1000", Scenes.total.text);
        Program.Input("menu");
        Assert.Equal("High score : 1000", Scenes.highScore.text);

        Play();
        Program.Input("wait 36");
        Assert.Equal("0", Scenes.total.text);
        Program.Input("menu");
        Assert.Equal("High score : 1000", Scenes.highScore.text);
    }

    [Fact]
    public void LevelSixShowsTwoPanelsAndRunsA60SecondTimer()
    {
        foreach (SinValues target in Play())
            Match(target);
        Assert.Equal(new[] { true, true, false }, Scenes.panels.Select(p => p.active));
        // After 30 of 60 seconds at most half the timer is left, and the game must still be
        // running.
        Program.Input("wait 30");
        Assert.False(Scenes.endScreen.activeSelf);
        Assert.InRange(Scenes.chrono.fillAmount, 0.45f, 0.5f);
    }

    [Fact]
    public void CelebrationsShowTheNearestImageAndTheGridIsDrawn()
    {
        Play();
        // 1.4 shows image 1 and 2.6 shows image 3, the nearest indices, and each call leaves only
        // one image active.
        Celebrations.instance.ShowCelebration(1.4f);
        Assert.Equal(new[] { false, true, false, false }, Scenes.celebrations.Select(c => c.activeSelf));
        Celebrations.instance.ShowCelebration(2.6f);
        Assert.Equal(new[] { false, false, false, true }, Scenes.celebrations.Select(c => c.activeSelf));

        // Engine clears Debug.lines at the start of each frame, so these 40 lines are only those
        // the grid drew in the last frame.
        Assert.Equal(40, Debug.lines.Count);
        Assert.Equal((new Vector3(0f, -250f, 5f), new Vector3(1000f, -250f, 5f)), (Debug.lines[0].start, Debug.lines[0].end));
        Assert.Equal((new Vector3(950f, -500f, 5f), new Vector3(950f, 500f, 5f)), (Debug.lines[39].start, Debug.lines[39].end));
    }

    // Starts a game from the menu with the seed, once level 1's timer runs, and gives the first five levels' targets.
    static SinValues[] Play()
    {
        Random.InitState(seed);
        SinValues[] targets = Enumerable.Range(0, 5).Select(i => new SinValues(i)).ToArray();
        // Seeded again so that the game's own draws start from the same point as the targets'
        // draws did.
        Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
        Program.Input("play");
        Program.Input("wait 1.1");
        return targets;
    }

    static string[] Inputs(SinValues target)
    {
        return new[]
        {
            System.FormattableString.Invariant($"amplitude 0 {target.a}"),
            System.FormattableString.Invariant($"frequency 0 {target.f}"),
            System.FormattableString.Invariant($"phase 0 {target.p}")
        };
    }

    // Sets panel 0 to the level's target, finishes, and waits for the next level's timer.
    static void Match(SinValues target)
    {
        foreach (string input in Inputs(target))
            Program.Input(input);
        Program.Input("finish");
        Program.Input("wait 6");
    }
}
