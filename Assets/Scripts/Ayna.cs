/*
 * A translucent top-right button cycles which of three follow scripts on the "Main Camera" object
 * is enabled, in the order first, second, third, then first again; Awake looks up all three once.
 */
using UnityEngine;

[System.Serializable]
public partial class Ayna : MonoBehaviour {
	
	private CamSmoothFollow m_Camera_1;
	private CamSmoothFollow_2 m_Camera_2;
	private CamSmoothFollow_3 m_Camera_3;
	public Texture textureAyna;
	
	public virtual void Awake () {
		 m_Camera_1 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow>();
		 m_Camera_2 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_2>();
		 m_Camera_3 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_3>();
	}
	
	
	public virtual void Start () {}
	
	
	public virtual void Update () {}
	
	
	public virtual void OnGUI () {
		GUI.backgroundColor = UnityEngine.Color.clear;
		GUI.color           = new Color32(255, 255, 255, 100);
		
		// The x offset uses integer math, so a 1300-pixel-wide screen gives 1100; the square side
		// is height/5.5, so a 1100-pixel-high screen gives 200.
		if( GUI.Button( new Rect(  Screen.width*22/26,  Screen.height*0.5f/14,  Screen.height/5.5f,  Screen.height/5.5f  ), textureAyna ) ) {
				// If none of the three is enabled, a press does nothing.
				if(m_Camera_1.enabled) {
					 m_Camera_1.enabled = false;
					 m_Camera_2.enabled = true;
					 m_Camera_3.enabled = false;
				}else if(m_Camera_2.enabled) {
					 m_Camera_1.enabled = false;
					 m_Camera_2.enabled = false;
					 m_Camera_3.enabled = true;
				}else if(m_Camera_3.enabled) {
					 m_Camera_1.enabled = true;
					 m_Camera_2.enabled = false;
					 m_Camera_3.enabled = false;
				}
		}
	}
}
