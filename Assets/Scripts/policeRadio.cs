using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class policeRadio : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the game sound that Ses saves; Pause keeps the playback position for when sound
		// returns.
		if (PlayerPrefsX.GetBool ("GameSound", false)) {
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
