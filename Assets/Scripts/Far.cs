/*
 * A translucent button below the right-hand one turns all objects tagged "CarLights" on or off
 * together. Update finds the tagged objects again each frame, so lights spawned later are
 * included.
 */
using UnityEngine;

[System.Serializable]
public partial class Far : MonoBehaviour {
	
	public Texture textureFar;
	public GameObject[] lights;
	public bool isLightOpen;
	
	public virtual void Awake () {}
	
	public virtual void Start () {}
	
	public virtual void Update () {
		lights = GameObject.FindGameObjectsWithTag("CarLights");
	}
	
	public virtual void OnGUI () {
		GUI.backgroundColor = UnityEngine.Color.clear;
		GUI.color = new Color32(255, 255, 255, 100);
		
		if( GUI.Button( new Rect(  Screen.width*22/26,  Screen.height*3/14,  Screen.height/5.5f,  Screen.height/5.5f  ), textureFar ) ) {
			// The flag says what this press does: true turns the lights on, then it is flipped for
			// the next press.
			if( isLightOpen ) {
				for(int i=0; i<lights.Length; i++) {
						lights[i].GetComponent<Light>().enabled = true;
				}
			}else {
				for(int i=0; i<lights.Length; i++) {
						lights[i].GetComponent<Light>().enabled = false;
				}
			}
			
			isLightOpen = !isLightOpen;
		}
	}
}
