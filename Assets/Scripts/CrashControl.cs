using UnityEngine;

	/// <summary>
	/// The car's crash check; InitGame turns it off after a win. Collisions are the engine's
	/// physics, which is not rebuilt here.
	/// </summary>
	public class CrashControl : MonoBehaviour {
	}
