/*
 * Shows the level grid with buttons beyond the saved unlock count locked, then stores the chosen
 * level in PlayerPrefs and loads the scene that level belongs to. It also moves the background
 * sound to the camera and makes ad calls around loading.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject LevelBtnParent;
	GameObject[] LevelButtons;
	int UnlockedLevel;
	AudioSource btnTap;
	public GameObject loadingimage;
	public GameObject MainCamera;
	GameObject BGSound;
	// Use this for initialization
	void Start () {
		PelderixAdSdk.MelrovikAds.logScreen("Level Selection");
		BGSound = GameObject.Find ("BGsound");
		if(BGSound)
		{
			BGSound.transform.position = MainCamera.transform.position;
		}
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource>();
		UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel" , 1);
		LevelButtons = new GameObject[15];
		// Each button's first child is a lock overlay that is shown when the button is locked.
		// With UnlockedLevel 3, buttons 1 to 3 are usable and buttons 4 to 11 are locked; a
		// missing key counts as 1.
		for(int i = 0 ; i < 11 ; i++)
		{
			LevelButtons[i] = LevelBtnParent.transform.GetChild(i).gameObject;
			if(i+1 <= UnlockedLevel)
			{
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
				LevelBtnParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
			else 
			{
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
				LevelBtnParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		PelderixAdSdk.MelrovikAds.getBanner("LevelSelection", 1, true);
	}
	
	public void LevelSelectBtnPressed(int levelno)
	{
		// The tap sound plays only when the Sound preference is exactly 1.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			btnTap.Play ();
		}
		PelderixAdSdk.MelrovikAds.destroyBanners();
		// GameManager reads this key in Awake to pick the level.
		PlayerPrefs.SetInt("CurrentLevel" , levelno);
		loadingimage.SetActive(true);
		PelderixAdSdk.MelrovikAds.getInterestitial("Loading");
		// These driving levels share one scene, while 5, 6, 9 and 11 each have their own, and any
		// other number loads nothing.
		if(levelno == 1 || levelno == 2 || levelno == 3 || levelno == 4 || levelno == 7 || levelno == 8 || levelno == 10)
			Application.LoadLevel("scene 1");
		else if(levelno == 5)
			Application.LoadLevel("CraneScene");
		else if(levelno == 6)
			Application.LoadLevel("BoatScene");
		else if(levelno == 9)
			Application.LoadLevel("PlaneScene");
		else if(levelno == 11)
			Application.LoadLevel("BoatScene2");
	}

	public void BackBtnPressed(){
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			btnTap.Play ();
		}
		// Loads the first scene in the build list.
		Application.LoadLevel(0);
	}

}
