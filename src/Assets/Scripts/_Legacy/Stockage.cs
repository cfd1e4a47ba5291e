/*
 * Keeps a float value on an object that survives scene loads.
 */
using UnityEngine;

public class Stockage : MonoBehaviour
{
    public float value = 200f;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
