/*
 * Shows one celebration image picked from a 0 to 1 score for three seconds, then hides all of
 * them. Other scripts reach it through the static instance set in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Celebrations : MonoBehaviour
{
    public static Celebrations instance;

    public GameObject[] images;

    private void Awake()
    {
        instance = this;
    }

    public void Celebration(float value)
    {
        // Scores of 0, 0.2, 0.5 and 1 give indices 0, 1, 2 and 3.
        int index = Mathf.CeilToInt(value * 3f);
        StartCoroutine(CelebrationCoroutine(index));
    }

    IEnumerator CelebrationCoroutine(int index)
    {
        ShowCelebration(index);

        yield return new WaitForSeconds(3f);

        // No slot has index -1, so every image is hidden.
        ShowCelebration(-1);
    }

    public void ShowCelebration(float index)
    {
        ShowCelebration(Mathf.RoundToInt(index));
    }

    void ShowCelebration(int index)
    {
        for (int i = 0; i < images.Length; i++)
        {
            images[i].SetActive(i == index);
        }
    }
}
