/*
 * Turns holding a UI button into a smoothed axis value. Pointer down and up only set a flag, and
 * Update moves input toward the pressed end at sensitivity units per second and back toward zero
 * on release. A positive endValue gives the range 0..1; zero or below gives 0..-1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float sensitivity = 5;
    public float endValue = 1;
    public float input;
    bool pressing;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    void Update()
    {
        if (endValue > 0)
        {
            if (pressing)
            {
                // With sensitivity 5, a full ramp from 0 to 1 takes 0.2 seconds.
                input += Time.deltaTime * sensitivity;
            }
            else
            {
                input -= Time.deltaTime * sensitivity;
            }
            if (input < 0) input = 0;
            if (input > 1) input = 1;
        }
        else
        {
            if (pressing)
            {
                input -= Time.deltaTime * sensitivity;
            }
            else
            {
                input += Time.deltaTime * sensitivity;
            }
            if (input > 0) input = 0;
            if (input < -1) input = -1;
        }
    }
}
