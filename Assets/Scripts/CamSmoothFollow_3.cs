using UnityEngine;

// One of the camera views that UIControl and Ayna switch on and off; the camera motion is the engine's.
[System.Serializable]
public partial class CamSmoothFollow_3 : MonoBehaviour {}
