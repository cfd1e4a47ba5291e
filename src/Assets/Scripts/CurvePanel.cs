/*
 * Slides a control panel between a hidden and a shown position, and sends its amplitude, frequency
 * and phase inputs to the player curve. Each setter stores one value and sends all three as a
 * SinValues for slot index to PlayerController.instance. ShowPanel starts a half-second move
 * shaped by the show or hide curve, and active changes only when that move ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CurvePanel : MonoBehaviour
{
    [SerializeField]
    Transform panel;
    [SerializeField]
    Transform hiddenPoint;
    [SerializeField]
    Transform shownPoint;
    [SerializeField]
    AnimationCurve movementCurveShow;
    [SerializeField]
    AnimationCurve movementCurveHide;

    public int index;

    public bool active;

    float _a, _f, _p;

    public void UpdateAmplitude(float value)
    {
        _a = value;
        UpdateCurve();
    }

    public void UpdateFrequency(float value)
    {
        _f = value;
        UpdateCurve();
    }

    public void UpdatePhase(float value)
    {
        _p = value;
        UpdateCurve();
    }

    void UpdateCurve()
    {
        PlayerController.instance.UpdatePlayerCurve(new SinValues(_a, _f, _p), index);
    }

    public void ShowPanel(bool state)
    {
        if (state)
        {
            StartCoroutine(ShowPanelC());
        }
        else
        {
            StartCoroutine(HidePanelC());
        }
    }

    IEnumerator ShowPanelC()
    {
        float lerp = 0f;
        while (lerp <= 0.5f)
        {
            // LerpUnclamped lets the curve overshoot past either point; lerp / 0.5 turns elapsed
            // time into a 0 to 1 fraction.
            panel.position = Vector3.LerpUnclamped(hiddenPoint.position, shownPoint.position, movementCurveShow.Evaluate(lerp / 0.5f));
            lerp += Time.deltaTime;
            yield return null;
        }
        // The last loop step can stop just short of the curve's end, so the panel is snapped into
        // place.
        panel.position = shownPoint.position;
        active = true;
    }

    IEnumerator HidePanelC()
    {
        float lerp = 0f;
        while (lerp <= 0.5f)
        {
            panel.position = Vector3.LerpUnclamped(shownPoint.position, hiddenPoint.position, movementCurveHide.Evaluate(lerp / 0.5f));
            lerp += Time.deltaTime;
            yield return null;
        }
        panel.position = hiddenPoint.position;
        active = false;
    }
}
