// Stand-in for the touch-joystick library: the abstract controller and one concrete joystick whose
// axes the host pushes (the `stick` command).
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
    public abstract float GetAxis(string axisName);
}

public class CNJoystick : CNAbstractController
{
    public Vector2 axis;

    public override float GetAxis(string axisName) =>
        Math.Clamp(axisName == "Horizontal" ? axis.x : axisName == "Vertical" ? axis.y : 0f, -1f, 1f);
}
