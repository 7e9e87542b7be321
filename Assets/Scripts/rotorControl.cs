/*
 * Spins the main rotors about y and the tail rotor about z each frame, at a rate proportional to
 * speed plus 0.5, so they still turn at speed 0. Speed comes from PlayerControls.speedx unless
 * isSpeedControl is set.
 */
using UnityEngine;

public class rotorControl : MonoBehaviour {
	public GameObject[] onPervaneS;
	public GameObject arkaPervane; 
	public float speed=0;
    public bool isSpeedControl;
	
	// Update is called once per frame
	void Update () {
        if (!isSpeedControl)
        {
            speed = GetComponent<PlayerControls>().speedx;
        }
        foreach (var item in onPervaneS)
        {
            // Empty array entries are skipped.
            if (item)
            {
                item.transform.Rotate(new Vector3(0, 30, 0)* (speed + 0.5f) * Time.deltaTime * 14);
            }
        }
        if (arkaPervane)
        {
            arkaPervane.transform.Rotate(new Vector3(0, 0, 65) * (speed + 0.5f) * Time.deltaTime * 14);
        }
	}
}
