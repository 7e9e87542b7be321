using UnityEngine;

	/// <summary>
	/// The helicopter's throttle, which rotorControl reads as speedx.
	/// </summary>
	public class PlayerControls : MonoBehaviour {
		public float speedx;

		// Update is called once per frame
		void Update () {
			speedx = GetComponent<helicopterMobileControl>().speed;
		}
	}
