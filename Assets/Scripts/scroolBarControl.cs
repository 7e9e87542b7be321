/*
 * Eases motorSlider back toward 0.5 by 0.01 per frame while isChange is false. change(true) on
 * press holds the slider where the user leaves it, and change(false) on release lets it drift
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class scroolBarControl : MonoBehaviour
{

    public const float DefaultSliderValue = .5f;
    public bool isChange;
    public Slider motorSlider;
    private void LateUpdate()
    {

        if (!isChange)
        {
            normaleDondur();
        }

    }

    public void change(bool isPress)
    {
        if (isPress)
        {
            isChange = true;
        }
        else
        {
            isChange = false;

        }
    }
    public void normaleDondur()
    {
        if (motorSlider.value > DefaultSliderValue)
        {
            motorSlider.value -= 0.01f;
        }
        else if (motorSlider.value < DefaultSliderValue)
        {
            motorSlider.value += 0.01f;
        }
        else
        {
            motorSlider.value = DefaultSliderValue;
        }
    }

}
