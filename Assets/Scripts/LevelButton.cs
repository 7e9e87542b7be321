/*
 * Drives one level-select button from saved PlayerPrefs. Every frame it locks the button if Level
 * is above the highest unlocked level stored under NextLevel; otherwise it shows the star sprite
 * saved for that level. Pressing the button loads the matching scene.
 */
using UnityEngine;
using UnityEngine.UI;

	public class LevelButton : MonoBehaviour {
		public int Level;
		string Tag_LevelStarsCount;
		string Tag_LevelLock;
		public Sprite LockLevel;
		public Sprite NoStars;
		public Sprite OneStars;
		public Sprite TwoStars;
		public Sprite ThreeStars;
		

		// Use this for initialization
		void Start () {
			Tag_LevelStarsCount = "Level_" + Level + "_StarsCount";
			Tag_LevelLock = "NextLevel";
		}

		// Update is called once per frame
		void Update () {
			CheckLevelLock();
		}

		void CheckLevelLock(){
			if(PlayerPrefs.HasKey(Tag_LevelLock)){
				if(Level > PlayerPrefs.GetInt(Tag_LevelLock)){
					gameObject.GetComponent<Button>().interactable = false;
					gameObject.GetComponent<Image>().sprite = LockLevel;
				}else{
					CheckStarsCount();
				}
			}else{
				// When the key is not yet saved, level 1 is stored as unlocked and nothing is
				// shown this frame; the next frame takes the normal path.
				PlayerPrefs.SetInt(Tag_LevelLock,1);
			}
		}

		/// <summary>
		/// A saved count outside 0..3 leaves the child image unchanged.
		/// </summary>
		void CheckStarsCount(){
			if(PlayerPrefs.HasKey(Tag_LevelStarsCount)){
				if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 0){
					transform.GetChild(0).gameObject.GetComponent<Image>().sprite = NoStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 1){
					transform.GetChild(0).gameObject.GetComponent<Image>().sprite = OneStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 2){
					transform.GetChild(0).gameObject.GetComponent<Image>().sprite = TwoStars;
				}else if(PlayerPrefs.GetInt(Tag_LevelStarsCount) == 3){
					transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ThreeStars;
				}
			}
		}


        public void btn_GoToLevel()
        {
            Application.LoadLevel("Level_" + Level);
        }
	}
