using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class policeRadio : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Sound is off unless the "isSound" preference has been set, so by default the radio is
		// paused; Pause keeps the playback position for when sound returns.
		if (PlayerPrefsX.GetBool ("isSound", false)) {
			if(!GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play();
			}
		}else{
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Pause();
            }
		}
	}
}
