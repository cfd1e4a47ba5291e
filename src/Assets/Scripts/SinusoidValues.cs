/*
 * Holds sinusoid parameters in normalised ranges and turns them into cosine samples in world
 * units. SinValues keeps amplitude in -1 to 1, frequency in 0 to 3 and phase in 0 to 1, and it can
 * be built as all zero, as random, or from given values. Sinusoid scales these to an amplitude of
 * up to 250 units, a frequency in cycles per 1000 samples, and a phase in radians.
 */
using System;
using UnityEngine;

#region SinusoidValues Def
[Serializable]
public class SinValues
{
    public const float amplitudeMin = -1f;
    public const float amplitudeMax = 1f;
    public const float frequencyMin = 0f;
    public const float frequencyMax = 3f;
    public const float phaseMin = 0f;
    public const float phaseMax = 1f;

    [Range(amplitudeMin, amplitudeMax)]
    public float a;
    [Range(frequencyMin, frequencyMax)]
    public float f;
    [Range(phaseMin, phaseMax)]
    public float p;

    public SinValues()
    {
        a = 0f;
        f = 0f;
        p = 0f;
    }

    /// <summary>
    /// Each parameter is drawn at random from its full range.
    /// </summary>
    public SinValues(int octave)
    {
        a = UnityEngine.Random.Range(amplitudeMin, amplitudeMax);
        f = UnityEngine.Random.Range(frequencyMin, frequencyMax);
        p = UnityEngine.Random.Range(phaseMin, phaseMax);
    }

    public SinValues(float amplitude, float frequency, float phase)
    {
        a = amplitude;
        f = frequency;
        p = phase;
    }
}

[Serializable]
public class Sinusoid
{
    public Sinusoid(float a, float f, float p)
    {
        amplitude = a;
        frequency = f;
        phase = p;
    }

    public Sinusoid(SinValues values)
    {
        this.amplitude = values.a;
        this.frequency = values.f;
        this.phase = values.p;
    }
    float _a, _f, _p;
    float _a01, _f01, _p01;

    public float amplitude
    {
        set { this._a = value * 250f; this._a01 = value; }
        get { return this._a01; }
    }

    public float frequency
    {
        // Dividing by 1000 means a frequency of 1 completes one cycle across the 1000-sample
        // width.
        set { this._f = value / 1000f; this._f01 = value; }
        get { return this._f; }
    }

    public float phase
    {
        set { this._p = value * (2 * Mathf.PI); this._p01 = value; }
        get { return this._p; }
    }

    public static Sinusoid[] FromSinValues(SinValues[] values)
    {
        Sinusoid[] sinusoids = new Sinusoid[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            sinusoids[i] = new Sinusoid(values[i]);
        }
        return sinusoids;
    }

    public static float GetValueAtTime(float t, SinValues values)
    {
        Sinusoid sinusoid = new Sinusoid(values);

        // For example, amplitude 1, frequency 1 and phase 0 give 250 at t = 0 and 0 at t = 250, a
        // quarter of the way through the single cycle.
        return sinusoid._a * Mathf.Cos(2 * Mathf.PI * sinusoid._f * t - sinusoid._p);
    }

    public float GetValueAtTime(float t)
    {
        return this._a * Mathf.Cos(2 * Mathf.PI * _f * t - this._p);
    }
}
#endregion SinusoidValues Def
