/*
 * Shows the saved high score, with no decimals, in the attached Text whenever it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class HighScore : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<Text>().text = "High score : " + PlayerPrefsManagement.highScore.ToString("F0");
    }
}
