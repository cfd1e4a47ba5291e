/*
 * Reads and writes the saved high score through PlayerPrefs, and provides a linear remap between
 * two ranges.
 */
using UnityEngine;

public class PlayerPrefsManagement
{
    const string highScoreKey = "HighScore";
    public static float highScore
    {
        get
        {
            // Returns 0 when no high score has been saved yet.
            float score = 0f;
            if (PlayerPrefs.HasKey(highScoreKey))
            {
                score = PlayerPrefs.GetFloat(highScoreKey);
            }
            return score;
        }
        set
        {
            PlayerPrefs.SetFloat(highScoreKey, value);
        }
    }
}

public class Tools
{
    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        // Maps value from the range from1 to to1 onto from2 to to2. For example, 0.5 mapped from 0
        // to 1 onto -250 to 250 gives 0.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
