using System.Collections;
using UnityEngine;
using UnityEngine.UI;

	/// <summary>
	/// Runs one timed level: it places the car, counts checkpoints, drives the countdown and pause,
	/// and scores stars at the end.
	/// </summary>
	public class InitGame : MonoBehaviour {
		GameObject Car;
		public GameObject[] PlayCars;
		int LevelNumber;
		float LevelTime;
		float tempLevelTime;
		GameObject[] CheckPoints;
		/// <summary>
		/// -1 means the count has not been taken yet; the first count fixes the total, and later
		/// counts track what is left.
		/// </summary>
		int TotalCheckPointsCount = -1;
		bool isLiveLevel = true;
		bool isSetLevelTime = true;
		public GameObject[] Level_UIs;
		public GameObject LevelCompleted;
		public GameObject LevelFailed;
		public GameObject LevelBack;
		public GameObject LevelStars;
		public Sprite NoStars;
		public Sprite OneStars;
		public Sprite TwoStars;
		public Sprite ThreeStars;
		string Tag_LevelStarsCount;

		//Get Car Prefab By Name
		void SetupCar(){
			GameObject StartPoint = GameObject.Find("StartPoint");
			// The first car is the default when no car has been chosen yet.
			if(!PlayerPrefs.HasKey("PlayerCar")) PlayerPrefs.SetString("PlayerCar",PlayCars[0].name);
			if (PlayerPrefs.HasKey("PlayerCar")) {
				foreach (GameObject tCar in PlayCars) {
					if(tCar.name == PlayerPrefs.GetString("PlayerCar")){
						Car = tCar;
						// The prefab asset is moved to the start point before it is instantiated,
						// so the copy is spawned at that pose.
						Car.transform.position = StartPoint.transform.position;
						Car.transform.rotation = StartPoint.transform.rotation;
						Instantiate(Car);
					}
				}
			} else {
				Application.LoadLevel(1);
			}
		}

		//Setup All CheckPoints Count
		void SetupPoints(){
			CheckPoints = GameObject.FindGameObjectsWithTag("CheckPoint");
			if(TotalCheckPointsCount == -1){
				TotalCheckPointsCount = CheckPoints.Length;
			}
		}

		void Awake(){
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			// Scene index 1 is taken as level 0, so scene 3 is level 2 with 150 + 2 * 20 = 190
			// seconds.
			LevelNumber = Application.loadedLevel - 1;
			LevelTime = 150 + (LevelNumber * 20);
			print(LevelTime);
			tempLevelTime = LevelTime;
			Time.timeScale = 1f;
			SetupCar();
			Tag_LevelStarsCount = "Level_" + LevelNumber + "_StarsCount";
		}	
		// Use this for initialization
		void Start () {
			StartApp.StartAppWrapper.loadAd();
		}

		void CheckTime(){
            // The clock stands still while an object tagged AnimCamera is present.
            if (!GameObject.FindGameObjectWithTag("AnimCamera"))
            {
                tempLevelTime -= Time.deltaTime;
                if (tempLevelTime <= 0)
                {
                    GameOver();
                }
                else
                {
                    if (GameObject.Find("gameTime"))
                    {
                        GameObject.Find("gameTime").GetComponent<Text>().text = tempLevelTime.ToString();
                    }
                }
            }

		}
		public void LevelUI_SetActive(bool v){
			foreach (GameObject g in Level_UIs) {
				g.SetActive(v);
			}
		}

		/// Force the end of the level.
		public void GameOver(){
			GameObject.Find("Finish").GetComponent<CarParkingControl>().enabled = false;
			GameObject.Find("WarningSensor").SetActive(false);
			GameObject.FindGameObjectWithTag("Car").GetComponent<AudioSource>().volume = 0;
			// Time is slowed to 5% rather than stopped, so the 0.09 s wait in Wait takes about 1.8
			// s of real time.
			Time.timeScale = 0.05f;
			isLiveLevel = false;
			LevelUI_SetActive(false);
			LevelFailed.SetActive(true);
			StartCoroutine(Wait(0.09f));
		}

		/// Force the victory of the level.
		public void GameWin(){
			print("LevelTime:" + LevelTime);
			print ("TotalCheckPointsCount:" + TotalCheckPointsCount);
 
			// Total allotted time for maximum star
			float MaxPoint = LevelTime + (TotalCheckPointsCount * 20);
			
			// The time the player completed
			float YourPoint = tempLevelTime + ((TotalCheckPointsCount - CheckPoints.Length) * 20);

			print ("MaxPoint:" + MaxPoint);
			print ("YourPoint:" + YourPoint);
			PlayerPrefs.DeleteKey(Tag_LevelStarsCount);
			// Above 80% of the maximum gives three stars, above 60% up to 80% two, and above 20% up
			// to 60% one.
			if(YourPoint > (MaxPoint*80/100)){
				print("Level_" + LevelNumber + "_StarsCount:3");
				PlayerPrefs.SetInt(Tag_LevelStarsCount,3);
			}else if ((MaxPoint*80/100) >= YourPoint && YourPoint > (MaxPoint*60/100)){
				print("Level_" + LevelNumber + "_StarsCount:2");
				PlayerPrefs.SetInt(Tag_LevelStarsCount,2);
			}else if ((MaxPoint*60/100) >= YourPoint && YourPoint > (MaxPoint*20/100)){
				print("Level_" + LevelNumber + "_StarsCount:1");
				PlayerPrefs.SetInt(Tag_LevelStarsCount,1);
			}else{
				print("Level_" + LevelNumber + "_StarsCount:0");
				PlayerPrefs.SetInt(Tag_LevelStarsCount,0);
			}

			//Disable Scripts;
			GameObject.Find("Finish").GetComponent<CarParkingControl>().enabled = false;
			// The crash script is turned off too, so a late collision cannot cut into the time
			// after a win.
			GameObject.FindGameObjectWithTag("Car").GetComponent<CrashControl>().enabled = false;
			GameObject.Find("WarningSensor").SetActive(false);
			GameObject.FindGameObjectWithTag("Car").GetComponent<AudioSource>().volume = 0;

			Time.timeScale = 0.05f;
			isLiveLevel = false;
			LevelUI_SetActive(false);
			LevelCompleted.SetActive(true);
			// The star count is saved above before this reads it back for the panel.
			CheckStarsCount();
			StartCoroutine(Wait(0.09f));
			GameObject.Find("levelText").GetComponent<Text>().text = "Level " + LevelNumber;
        }

		void CheckStarsCount(){
			if(PlayerPrefs.HasKey(Tag_LevelStarsCount)){
				if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 0){
					LevelStars.gameObject.GetComponentInChildren<Image>().sprite = NoStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 1){
					LevelStars.gameObject.GetComponentInChildren<Image>().sprite = OneStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 2){
					LevelStars.gameObject.GetComponentInChildren<Image>().sprite = TwoStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 3){
					LevelStars.gameObject.GetComponentInChildren<Image>().sprite = ThreeStars;
				}
			}
		}

		void Update(){
			// Escape only opens the back panel while no end panel is showing.
			if(!LevelFailed.activeInHierarchy && !LevelCompleted.activeInHierarchy){
				if(Input.GetKeyDown(KeyCode.Escape)){
					LevelUI_SetActive(false);
					LevelFailed.SetActive(false);
					LevelCompleted.SetActive(false);
					LevelBack.SetActive(true);
					// This is close to zero, which freezes the game in practice.
					Time.timeScale = 0.000001f;
				}
			}
            if (isLiveLevel){
                
				// Checkpoints are counted again each frame, since a cleared checkpoint is expected
				// to leave the "CheckPoint" tag.
				SetupPoints();
				if(GameObject.Find("parkImage_Text")){
					GameObject.Find("parkImage_Text").GetComponent<Text>().text = (TotalCheckPointsCount - CheckPoints.Length) + " / " + TotalCheckPointsCount;
				}
				CheckTime();
				// While the back panel is open, time is held near zero every frame; otherwise, unless
				// the clock has just ended the level, it is put back to 1 each frame.
				if(LevelBack.activeInHierarchy){
					LevelUI_SetActive(false);
					Time.timeScale = 0.00001f;
				}else if(isLiveLevel){
					LevelUI_SetActive(true);
					Time.timeScale = 1f;
				}
			} 
		}
		//When the collision is the correct time minus.
		public void CrashTime(float v){
			// The seconds come off the running clock; the star maximum stays.
			tempLevelTime -= v;
		}
		
		//Returns to the level to restart the level.
		public void btn_ResetLevel(){
			Application.LoadLevel("Level_" + LevelNumber);
		}
		
		//Moves to the next level.
		public void btn_NextLevel(){
			// Level 20 is the last one; after it comes free driving.
			if (LevelNumber + 1==21) {
				Application.LoadLevel("FreeDriving");
			}else{
				Application.LoadLevel("Level_" + (LevelNumber+1));
			}
		}

		//Back to Game
		public void btn_BackYes(){
			Application.LoadLevel("mainMenu");
		}

		/// <summary>
		/// The button passes in the time scale to return to.
		/// </summary>
		public void btn_BackNo(float value){
			Time.timeScale = value;
		}

		IEnumerator Wait(float v){
		    yield return new WaitForSeconds(v);
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
		}
	}
