/*
 * A translucent button below the pause spot toggles all game audio by pausing the global audio
 * listener, and saves the state under the "GameSound" preference key.
 */
using UnityEngine;

[System.Serializable]
public partial class Ses : MonoBehaviour {
	
	public Texture textureOpen;
	public AudioSource[] allAudioSources;
	public bool isSound = true;
	
	/// <summary>
	/// Reports the state set by the last button press; it starts as true.
	/// </summary>
	public virtual bool getSoundFlag () {
		return isSound;
	}
	
	
	public virtual void Start () {
		// Each scene start resets the saved flag to on, whatever was stored before.
		PlayerPrefs.SetInt("GameSound", 1);
	}
	
	
	public virtual void stopSound () {
		AudioListener.pause = true;
		PlayerPrefs.SetInt("GameSound", 0);
	}
	
	public virtual void startSound () {
		AudioListener.pause = false;
		PlayerPrefs.SetInt("GameSound", 1);
	}
	
	public virtual void OnGUI () {
		GUI.backgroundColor = UnityEngine.Color.clear;
		GUI.color = new Color32(255, 255, 255, 125);
		
		if( GUI.Button( new Rect(  Screen.width*1/26,  Screen.height*3/14,  Screen.height/5.5f,  Screen.height/5.5f  ), textureOpen ) ) {
			// Toggles from the listener's real pause state, so it also resumes after Pause;
			// isSound follows that state.
			if(AudioListener.pause)  startSound();
			else                     stopSound();
			
			isSound = ! AudioListener.pause;
		}
	}
}
