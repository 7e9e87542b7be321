/*
 * Connects on-screen driving and camera buttons to the car and camera scripts. The chosen view is
 * kept only in the "m_Camera_Id" preference: button handlers change it, and Update reads it every
 * frame to enable exactly one of four camera scripts on "Main Camera", so the choice also survives
 * scene reloads.
 */
using UnityEngine;


[System.Serializable]
public partial class UIControl : MonoBehaviour {
	
	protected CarControl      m_CarControl;
	private CamSmoothFollow   m_Camera_1;
	private CamSmoothFollow_2 m_Camera_2;
	private CamSmoothFollow_3 m_Camera_3;
	private CamFixTo          m_Camera_4;
	public int          m_Camera_Id = 1;										// For Switch Camera.


	public virtual void Start () {
		if(  !PlayerPrefs.HasKey("m_Camera_Id")  )  PlayerPrefs.SetInt("m_Camera_Id", 1);
	}


	public virtual void Update () {
		 // The car and cameras are looked up again each frame, so a replaced car is picked up; the
		 // driving handlers use whatever Update last found.
		 m_CarControl = GameObject.FindGameObjectWithTag("Car").GetComponent<CarControl>();
		 m_Camera_1 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow>();
		 m_Camera_2 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_2>();
		 m_Camera_3 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_3>();
		 m_Camera_4 = GameObject.Find("Main Camera").GetComponent<CamFixTo>();
		
		// An id outside 1 to 4 leaves all four disabled.
		m_Camera_1.enabled = ( PlayerPrefs.GetInt("m_Camera_Id") == 1 )? true : false;
		m_Camera_2.enabled = ( PlayerPrefs.GetInt("m_Camera_Id") == 2 )? true : false;
		m_Camera_3.enabled = ( PlayerPrefs.GetInt("m_Camera_Id") == 3 )? true : false;
		m_Camera_4.enabled = ( PlayerPrefs.GetInt("m_Camera_Id") == 4 )? true : false;
	}
	


	
	// Function for Buttons:
	public virtual void Car_Gas(bool getValue) {
			// Releasing gas only zeroes the motor input and leaves the gear at 1.
			if(getValue)  {
				                      m_CarControl.gearInput  = 1;
				                      m_CarControl.motorInput = 1;
			}else                     m_CarControl.motorInput  = 0;
	}
	
	public virtual void Car_Brake(bool getValue) {
			if(getValue)  m_CarControl.brakeInput = 1;
			else          m_CarControl.brakeInput = 0;
	}
	
	public virtual void Car_Reverse(bool getValue) {
			if(getValue)  {
				                      m_CarControl.gearInput  = -1;
				                      m_CarControl.motorInput = 1;
			}else                     m_CarControl.motorInput  = 0;
		}
	
	public virtual void Camera_Reset() {
		 // This takes effect on the next Update, which switches to the first view.
		 PlayerPrefs.SetInt("m_Camera_Id", 1);
	}
	
	public virtual void Camera_Change() {
			// Cycles 1→2→3→4→1 from the saved view; any other id stays unchanged.
			m_Camera_Id = PlayerPrefs.GetInt("m_Camera_Id");
			if(m_Camera_Id == 1)  m_Camera_Id = 2;
		else if(m_Camera_Id == 2)  m_Camera_Id = 3;
		else if(m_Camera_Id == 3)  m_Camera_Id = 4;
		else if(m_Camera_Id == 4)  m_Camera_Id = 1;
		
		 PlayerPrefs.SetInt("m_Camera_Id", m_Camera_Id);
	}
}
