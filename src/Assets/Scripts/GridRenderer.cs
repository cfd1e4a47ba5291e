/*
 * Draws a grey reference grid at depth 5 with Debug.DrawLine every frame. With gridSize 50, step
 * is 20, so horizontal lines start at y = -250 and vertical lines run from x = 0 to x = 950.
 */
using UnityEngine;

public class GridRenderer : MonoBehaviour
{
    [SerializeField]
    float gridSize = 50f;

    private void Update()
    {
        int step = Mathf.CeilToInt(1000 / gridSize);
        for (int i = 0; i < step; i++)
        {
            Debug.DrawLine(new Vector3(0f, -250f + gridSize * i, 5f), new Vector3(1000f, -250f + gridSize * i, 5f), Color.grey);
        }
        for (int i = 0; i < step; i++)
        {
            Debug.DrawLine(new Vector3(gridSize * i, -500f, 5f), new Vector3(gridSize * i, 500f, 5f), Color.grey);
        }
    }
}
