using UnityEngine;

public class PlayerPrefsManagement
{
    const string highScoreKey = "HighScore";
    public static float highScore
    {
        get
        {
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
