/*
 * Samples a sum of cosine components at x = 0 to 999, scales the result to fit within ±250, and
 * draws it with the attached LineRenderer. curvesY holds the samples drawn last, and
 * PlayerController compares these between the player and target renderers. CalculatePoints uses
 * the components in curvesValues. NewCurve builds random components and morphs the line from its
 * current shape to the new one over a given time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class SinusoidRenderer : MonoBehaviour
{
    public SinValues[] curvesValues;

    [HideInInspector]
    public float[] curvesY;

    public AnimationCurve animCurve;

    private LineRenderer line;

    public float depth;

    void Awake()
    {
        line = GetComponent<LineRenderer>();
        line.SetVertexCount(1000);
        Camera.main.transform.position = new Vector3(500f, 0f, -10f);
        Camera.main.orthographicSize = 275f;
        // Draws the curve from the inspector components so that curvesY is filled before any
        // comparison.
        curvesY = CalculatePoints();
        DrawCurve(curvesY);
    }

    void DrawCurve(float[] points)
    {
        UpdateCurve(points);
    }

    public float[] CalculatePoints()
    {
        float[] array = new float[1000];
        for (int j = 0; j < 1000; j++)
        {
            array[j] = SinPoint(j);
        }
        return RemapPoints(array);
    }

    /// <summary>
    /// Scales samples evenly about zero only when their largest magnitude is above 250. For
    /// example, with a peak of 500, a sample of 300 becomes 150. Otherwise the same array is
    /// returned, not a copy, and since maxY is then above 250 the remap range is never empty.
    /// </summary>
    public float[] RemapPoints(float[] original)
    {
        float[] remaped = new float[original.Length];
        //Find the max y value.
        float maxY = 0f;
        for (int i = 0; i < original.Length; i++)
        {
            if (Mathf.Abs(original[i]) > maxY)
                maxY = Mathf.Abs(original[i]);
        }
        //Remap y values when max y is greater than 250
        if (maxY > 250f)
        {
            for (int i = 0; i < remaped.Length; i++)
            {
                remaped[i] = Tools.Remap(original[i], -maxY, maxY, -250f, 250f);
            }
        }
        else
            remaped = original;
        return remaped;
    }

    public void NewCurve(int curvesCount, float transition)
    {
        StartCoroutine(NewCurveCoroutine(curvesCount, transition));
    }

    IEnumerator NewCurveCoroutine(int curvesCount, float transition)
    {
        // The starting shape is kept here. The drawing steps in between replace curvesY but leave
        // this array unchanged.
        float[] oldValues = curvesY;
        float[] newValues = new float[1000];
        SinValues[] curves = new SinValues[curvesCount];
        for (int i = 0; i < curvesCount; i++)
            curves[i] = new SinValues(i);
        for (int i = 0; i < 1000; i++)
            newValues[i] = SinPoint(i, curves);

        newValues = RemapPoints(newValues);
        float lerp = 0f;

        // Each frame blends from the old to the new samples by animCurve at the elapsed fraction.
        // With transition 0.5, the curve is read at 0.5 after 0.25 s.
        while (lerp < transition)
        {
            float[] lerpValues = new float[1000];
            for (int i = 0; i < 1000; i++)
            {
                lerpValues[i] = Mathf.LerpUnclamped(oldValues[i], newValues[i], animCurve.Evaluate(lerp / transition));
            }
            DrawCurve(lerpValues);
            lerp += Time.deltaTime;
            yield return null;
        }
        // The loop ends before the fraction reaches 1, so this final draw lands exactly on the
        // target.
        DrawCurve(newValues);
        curvesY = newValues;
    }

    public void UpdateCurve(float[] values)
    {
        Vector3[] array = new Vector3[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            // The sample index becomes x, so the line spans 0 to 999 world units at z = depth.
            array[i] = new Vector3(i, values[i], depth);
        }
        curvesY = values;
        line.SetPositions(array);
    }

    /// <summary>
    /// Adds up every component in curvesValues at position t.
    /// </summary>
    float SinPoint(float t)
    {
        float result = 0;
        for (int i = 0; i < curvesValues.Length; i++)
        {
            result += Sinusoid.GetValueAtTime(t, curvesValues[i]);
        }
        return result;
    }

    float SinPoint(float t, SinValues[] values)
    {
        float result = 0;
        for (int i = 0; i < values.Length; i++)
        {
            result += Sinusoid.GetValueAtTime(t, values[i]);
        }
        return result;
    }
}
