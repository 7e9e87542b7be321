using StartApp;
using UnityEngine;

	public class StartAppBackPlugin : MonoBehaviour {
		// Use this for initialization
		void Start () {
			StartAppWrapper.loadAd();
		}
		
		// Update is called once per frame
		void Update () {
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				// When the ad SDK does not handle the back press, the app quits.
				if (!StartAppWrapper.onBackPressed (gameObject.name)) {
					exit ();
				}
			}
		}
		
		void exit()
		{
			Application.Quit();
		}
	}
