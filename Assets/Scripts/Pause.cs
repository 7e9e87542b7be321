/*
 * A translucent top-left button pauses play: it pauses the audio listener, slows time nearly to
 * zero and swaps the game GUI object for the pause UI.
 */
using UnityEngine;

[System.Serializable]
public partial class Pause : MonoBehaviour {
	
	public GameObject UI_pause;
	public GameObject GUI_object;
	public Texture bg_texture;
	
	public virtual void OnGUI () {
		GUI.backgroundColor = UnityEngine.Color.clear;
		GUI.color = new Color32(255, 255, 255, 125);
		
		if( GUI.Button( new Rect(  Screen.width*1/26,  Screen.height*0.5f/14,  Screen.height/5.5f,  Screen.height/5.5f  ), bg_texture ) ) {
				AudioListener.pause = true;
				Time.timeScale      = 0.00000001f;
				GUI_object.SetActive(false);
				UI_pause.SetActive(true);
		}
	}
}
