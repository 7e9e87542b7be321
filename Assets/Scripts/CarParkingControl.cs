using UnityEngine;

	/// <summary>
	/// The finish area's parking check; InitGame turns it off when the level ends. Parking itself is
	/// the engine's physics, which is not rebuilt here.
	/// </summary>
	public class CarParkingControl : MonoBehaviour {
	}
