/*
 * A component whose Start and Update methods are empty, so it adds no behaviour.
 */
using UnityEngine;

public class TintManager : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
