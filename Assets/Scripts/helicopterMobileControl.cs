/*
 * Each frame copies the joystick and two UI sliders into public fields that other scripts read.
 * Both joystick axes are scaled by 0.7, and speed is the slider value plus 0.5. _v2 is twice the
 * offset from 0.5, so slider values 0, 0.5 and 1 give -1, 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class helicopterMobileControl : MonoBehaviour
{
    public float _v2; // y eksenin kontrol
    public float _h1; // x eksenin kontrol
    public float _v1; // z eksenin kontrol
    public float speed; // döş kontrol
    public Slider _sliderSpeed;
    public Slider _sliderV2;
    public CNAbstractController MovementJoystick;


    #region CarController   /// lock movement onGround check
    private bool isH2Press;

    private float isH2Value;
    #endregion   /// lock movement onGround check

    void Start()
    {
    }

    void Update()
    {
        _v1 = MovementJoystick.GetAxis("Vertical") * 0.7f;
        _h1 = MovementJoystick.GetAxis("Horizontal") * 0.7f;
        speed = _sliderSpeed.value + 0.5f;
        _v2 = 2 * (_sliderV2.value - 0.5f);

    }
}
