/*
 * A translucent top-left button, in the same spot as the pause one, reloads the currently loaded
 * scene by its index.
 */
using UnityEngine;

[System.Serializable]
public partial class RestartButton : MonoBehaviour {
	
	public Texture bg_texture;
	
	public virtual void OnGUI () {
		
		GUI.backgroundColor = UnityEngine.Color.clear;
		GUI.color = new Color32(255, 255, 255, 125);
		
		if( GUI.Button( new Rect(  Screen.width*1/26,  Screen.height*0.5f/14,  Screen.height/5.5f,  Screen.height/5.5f  ), bg_texture ) ) {
			Application.LoadLevel( Application.loadedLevel );
		}
        
    }
}
