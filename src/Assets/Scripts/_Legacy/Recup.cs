/*
 * Copies the value of the first Stockage found in the scene into the attached Text when LoadValue
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Recup : MonoBehaviour {

    public void LoadValue()
    {
        GetComponent<Text>().text = FindObjectOfType<Stockage>().value.ToString();
    }

}
