using UnityEngine;

// The car's drive inputs, set by the UIControl buttons; the driving itself is the engine's physics.
[System.Serializable]
public partial class CarControl : MonoBehaviour {
	
	public int   gearInput;
	public float motorInput;
	public float brakeInput;
}
