/*
 * Runs the game loop. Each level spawns a random target curve, opens one control panel per target
 * component, and starts a countdown for the player to match the curve. When time runs out or
 * Finish is called, the two curves are compared and the panels close. A positive score adds points
 * and starts the next level, and a zero score ends the game. The player line's emission colour
 * follows the match quality whenever a panel value changes or a level starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [Header("Curve")]
    public SinusoidRenderer playerCurve;
    [SerializeField]
    SinusoidRenderer targetCurve;
    [SerializeField]
    Gradient curveColor;
    [Header("General UI")]
    [SerializeField]
    Image chrono;
    [SerializeField]
    CurvePanel[] controllers;
    [SerializeField]
    [Header("Score")]
    Text totalScoreText;
    [SerializeField]
    Text popup;
    [SerializeField]
    AnimationCurve popupScale;
    [SerializeField]
    AnimationCurve popupRotation;
    [SerializeField]
    AnimationCurve popupMovement;
    [SerializeField]
    Gradient popupColor;
    [SerializeField]
    Transform popupStart;
    [SerializeField]
    Transform popupEnd;
    [Header("End Screen")]
    [SerializeField]
    Transform endGameScreen;
    [SerializeField]
    Transform endGamePanel;
    [SerializeField]
    AnimationCurve endGameAnimation;
    [SerializeField]
    Text totalScoreEndText;

    CanvasGroup controllersGroup;

    bool timerOn;
    float timerCurrent;
    LineRenderer playerLine;
    int level;
    int octaves;
    float totalScore;
    /// <summary>
    /// The summed absolute difference at which the match score reaches zero.
    /// </summary>
    public const float maxThreshold = 35000f;
    public const float minThreshold = 5f;
    /// <summary>
    /// Each component adds 30 seconds to the timer and 1000 to the points multiplier, and every 5
    /// levels add another component.
    /// </summary>
    public const float timePerOctave = 30f;
    public const float scorePerOctave = 1000f;
    public const float curvesPerOctave = 5f;

    public static PlayerController instance;

    private void Awake()
    {
        instance = this;
        timerOn = false;
        totalScore = 0f;
        totalScoreText.text = "0";
        // Takes the first CanvasGroup that the scene search returns and uses it to turn panel
        // input on and off.
        controllersGroup = FindObjectOfType<CanvasGroup>();
        playerLine = playerCurve.GetComponent<LineRenderer>();
        // Centres the camera on the 0 to 999 sample range. An orthographic size of 275 shows y
        // from -275 to 275, which holds the ±250 curve limit.
        Camera.main.transform.position = new Vector3(500f, 0f, -10f);
        Camera.main.orthographicSize = 275f;
    }

    private void Start()
    {
        StartGame();
    }

    private void Update()
    {
        // Finish starts FinishSequence, and its first step clears timerOn before the first yield,
        // so Finish runs once per countdown.
        if (timerOn)
        {
            timerCurrent -= Time.deltaTime;
            // The fill runs from 1 at the start of a level down to 0. For example, 45 s left of 60
            // gives 0.75.
            chrono.fillAmount = timerCurrent / (octaves * timePerOctave);
            if (timerCurrent <= 0f)
            {
                Finish();
            }
        }
    }

    void StartGame()
    {
        level = 0;
        octaves = 1;
        StartCoroutine(NextLevel());
    }

    public void Finish()
    {
        StartCoroutine(FinishSequence());
    }

    IEnumerator FinishSequence()
    {
        timerOn = false;
        controllersGroup.interactable = false;
        // The score is read once, right after input is turned off.
        float score = GetCurveScore();
        for (int i = 0; i < controllers.Length; i++)
        {
            if (controllers[i].active)
            {
                controllers[i].ShowPanel(false);
                yield return new WaitForSeconds(0.15f);
            }
        }
        Celebrations.instance.Celebration(score);
        // GetCurveScore returns 0 when the difference reaches 35000, which ends the game. Any
        // closer match moves on to the next level.
        if (score <= 0)
        {
            yield return new WaitForSeconds(4f);
            StartCoroutine(GameOver());
        }
        else
        {
            // Points scale with the component count. A 0.8 match with 2 components gives 0.8 ×
            // 2000 = 1600.
            StartCoroutine(Score(score * (scorePerOctave * octaves)));
            yield return new WaitForSeconds(4f);
            StartCoroutine(NextLevel());
        }
    }

    IEnumerator GameOver()
    {
        endGameScreen.gameObject.SetActive(true);
        totalScoreEndText.text = totalScore.ToString("F0");
        endGamePanel.localScale = Vector3.zero;
        float lerp = 0f;
        while (lerp <= 0.5f)
        {
            endGamePanel.localScale = Vector3.LerpUnclamped(Vector3.zero, Vector3.one, endGameAnimation.Evaluate(lerp / 0.5f));
            lerp += Time.deltaTime;
            yield return null;
        }
        endGamePanel.localScale = Vector3.one;
        // The saved high score changes only when it is beaten.
        if (totalScore > PlayerPrefsManagement.highScore)
            PlayerPrefsManagement.highScore = totalScore;
    }

    IEnumerator NextLevel()
    {
        level++;
        // Levels 1 to 5 give 1 component, levels 6 to 10 give 2, and level 11 on is capped at 3.
        // level / curvesPerOctave is float division, so level 6 gives ceil(1.2) = 2.
        octaves = Mathf.Clamp(Mathf.CeilToInt(level / curvesPerOctave), 1, 3);
        SpawnNewCurve(octaves);
        // Only the first octaves panels open, in order, 0.15 s apart.
        for (int i = 0; i < controllers.Length; i++)
        {
            if (i < octaves)
            {
                controllers[i].ShowPanel(true);
                yield return new WaitForSeconds(0.15f);
            }
        }
        // This wait lets the last half-second panel slide finish before the timer and input start.
        yield return new WaitForSeconds(.85f);
        timerCurrent = octaves * timePerOctave;
        timerOn = true;
        controllersGroup.interactable = true;
        UpdateColor();
    }

    public void UpdatePlayerCurve(SinValues values, int index)
    {
        // Every slot in curvesValues adds to the player curve, whether or not its panel is shown.
        // UpdateCurve also replaces curvesY, which CompareCurves reads.
        playerCurve.curvesValues[index] = values;
        playerCurve.UpdateCurve(playerCurve.CalculatePoints());
        UpdateColor();
    }

    void UpdateColor()
    {
        // The gradient is sampled at the match score, and multiplying by 3 raises the emission
        // intensity.
        Color c = curveColor.Evaluate(GetCurveScore()) * 3f;
        playerLine.material.SetColor("_EmissionColor", c);
    }

    float GetCurveScore()
    {
        float totalDiff = CompareCurves(playerCurve, targetCurve);
        // For example, a total difference of 7000 gives 0.2, so the score is 0.8. Any difference
        // of 35000 or more scores 0.
        float score = Mathf.Clamp(totalDiff, 0f, maxThreshold) / maxThreshold;
        return 1f - score;
    }

    public float CompareCurves(SinusoidRenderer curve1, SinusoidRenderer curve2)
    {
        float totalDiff = 0f;
        // Both renderers must hold at least 1000 samples, which are compared point by point.
        for (int i = 0; i < 1000; i++)
        {
            totalDiff += Mathf.Abs(curve1.curvesY[i] - curve2.curvesY[i]);
        }
        return totalDiff;
    }

    public void SpawnNewCurve(int octave)
    {
        targetCurve.NewCurve(octaves, .5f);
    }

    IEnumerator Score(float amount)
    {
        popup.text = "+" + amount.ToString("F0");
        popup.gameObject.SetActive(true);
        popup.transform.position = popupStart.position;
        popup.transform.localScale = Vector3.one;
        popup.color = popupColor.Evaluate(0f);
        // The popup stays at its start for one second, then moves, scales and recolours over one
        // more second.
        yield return new WaitForSeconds(1f);
        float timer = 0f;
        while (timer <= 1f)
        {
            popup.transform.position = Vector3.LerpUnclamped(popupStart.position, popupEnd.position, popupMovement.Evaluate(timer));
            popup.transform.localScale = Vector3.one * popupScale.Evaluate(timer);
            popup.color = popupColor.Evaluate(timer);
            timer += Time.deltaTime;
            yield return null;
        }
        popup.transform.position = popupEnd.position;
        popup.transform.localScale = Vector3.zero;
        popup.color = popupColor.Evaluate(1f);
        popup.gameObject.SetActive(false);
        // Points are added to the total only after the popup finishes.
        totalScore += amount;
        totalScoreText.text = totalScore.ToString("F0");
    }
}
