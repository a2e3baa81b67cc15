/*
 * Sets up and scores one driving level. Awake reads the chosen level number from PlayerPrefs and
 * picks the vehicle and map for it. It then scans that level's child objects for named markers: a
 * start point, end points, an optional timer, snow and the stops to serve. Each served stop goes
 * through StopDone, which lowers StopsCount, tracks the nearest remaining stop and reveals the end
 * point once none remain. CheckLevelEnd then records the unlock and shows the success screen,
 * while damage taken through ShowTrafficText drains a slider and fails the level at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameManager : MonoBehaviour {

	public int StopsCount; // LIFT NUMBER in the level
	public GameObject[] ForkLifters;
	public GameObject[] Cars; // ARRAY OF BUSES
	public GameObject Truck;
	[HideInInspector]public GameObject Bus;

	public GameObject[] Levels;
	public GameObject StartPoint;
	public GameObject EndPoint;
	public int CurrentLevelNum;
	public int CurrentForkLifterNum;
	GameObject CurrentLevelObject;
	public bool isLifterFull;
	public bool PickupLevel;
	List<GameObject> objectsList;
	bool pointToCar;
	bool noFind;
	public Text CarCountText;
	public GameObject briefingPanel;
	public Texture[] BriefingPopups;
	public GameObject CameraMain;
	bool MoveToEnd;
	public GameObject TrafficText;
	UIController UI_Controller;
	public GameObject SideCam;
	public GameObject parkingImage;
	public GameObject CamPos;
	public GameObject currentCamTarget;
	public Animation BusDoor;
	public AudioSource EngineSound;
	public string gameoverTextGM;
	public enum GameState { None, InGame , LevelSuccess,LevelFail};
	public GameState gameState;
	public Light Directional;
	public GameObject busLights;
	public Slider damageSlider;
	public GameObject mapCity1;
	public GameObject mapCity2;
	public GameObject Map;
	public AudioSource dooropen;
	public AudioSource doorclose;
	GameObject BGSound;
	
	void Awake()
	{
		BGSound = GameObject.Find ("BGsound");
		if(BGSound)
		{
			// The background music fades from full volume to 0.1 over 1.5 seconds, and
			// RemoveTweenVol removes the tween component one second later.
			BGSound.AddComponent<TweenVolume>();
			BGSound.GetComponent<TweenVolume>().from = 1;
			BGSound.GetComponent<TweenVolume>().to = 0.1f;
			BGSound.GetComponent<TweenVolume>().duration = 1.5f;
			BGSound.GetComponent<TweenVolume>().PlayForward();
			StartCoroutine("RemoveTweenVol");
			BGSound.transform.position = CameraMain.transform.position;
		}
		UI_Controller = GameObject.Find("UIController").GetComponent<UIController>();
		CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevel",1);
		// objSounds and Levels are indexed by CurrentLevelNum - 1, so level 1 uses element 0, and
		// each array needs an entry for every level number that can be stored.
		ObjectiveSound.clip = objSounds[CurrentLevelNum-1];
		Invoke("PlayObjSound", 2f);
		objectsList = new List<GameObject> ();
		endpointsList = new List<GameObject> ();
		CurrentLevelObject = Levels[CurrentLevelNum-1]; // GET CURRRENT LEVEL OBJECT
		// Levels 1 to 3 take the car matching their number, levels 4 and 8 use the Truck, and
		// level 7 starts in Cars[0] while also showing Cars[1] and Cars[2] for later switching.
		if(CurrentLevelNum == 1 || CurrentLevelNum == 2 || CurrentLevelNum == 3)  // BUS 3 LEVELS 
		{
			Map = mapCity1;
			Bus = Cars[CurrentLevelNum-1];
		}else if(CurrentLevelNum == 4) // FULLY LOADED TRUCK LEVEL 
		{
			Map = mapCity1;
			Bus = Truck ; 
		}else if(CurrentLevelNum == 8)// FULLY LOADED CAR TRUCK LEVEL 
		{
			Map = mapCity2; 
			Bus = Truck ; 
		}else if(CurrentLevelNum == 7)// TRUCK AND CAR LEVEL
		{
			Map = mapCity2; 
			Bus = Cars[0];
			Cars[1].SetActive(true) ; 
			Cars[2].SetActive(true) ;
		}
		else if(CurrentLevelNum == 10)
		{
			Map = mapCity1; 
			Bus = Cars[1];
		}
		QualitySettings.pixelLightCount = 0;
		StartCoroutine("DisableOcean");
		Bus.SetActive(true);
		Bus.GetComponent<CarStatus>().isEnabled = true;
		// The vehicle's children are read by fixed position here and below (8 animated camera, 3
		// camera position, 4 door, 6 lights), so reordering them in the hierarchy changes what
		// these fields point to.
		AnimatedCam = Bus.transform.GetChild(8).gameObject;
		foreach(Transform child in CurrentLevelObject.transform )
		{
			if(child.gameObject.name == "START")
			{
				StartPoint  = child.gameObject;
			}
			if(child.gameObject.name.Contains("EndPoint"))
			{
				endpointsList.Add(child.gameObject);
				// EndPoint always ends up as the first end point found. Except on levels 4, 7 and
				// 8, it stays hidden until StopDone brings StopsCount to zero.
				EndPoint = endpointsList[0];
				if(CurrentLevelNum != 7 && CurrentLevelNum != 4 && CurrentLevelNum != 8)
					EndPoint.SetActive(false);
			}
				
			if(child.gameObject.tag == "time" )
			{
				timeBar.SetActive(true);
				GetComponent<TimerScript>().canCountDown = true;
				// The child's name is the countdown in seconds; for example, a child named "90"
				// gives 90 seconds, and a name that is not an integer makes int.Parse throw.
				GetComponent<TimerScript>().countDownSeconds = int.Parse(child.gameObject.name);
			}
			if(child.gameObject.name == "Snow" )
			{
				Snow.SetActive(true);
			}
			if(child.gameObject.name == "PickupLevel" )
			{
				PickupLevel = true;
			}
			else 
			{
				PickupLevel = false;
			}
			print("PICK UP LEVEL: " +  PickupLevel  );
			if(child.gameObject.name == "Stop") // CALCULATE THE TOTAL NO OF FORKLIFT
			{
				StopsCount ++;
				objectsList.Add(child.gameObject);
			}
		}
		
		// This replaces whatever the loop set, so PickupLevel is true after Awake on every level.
		PickupLevel = true;
		GetClosestStop();
		print("Lift Object Count: " + StopsCount);
		// Level 7 keeps its vehicles where the scene placed them.
		if(CurrentLevelNum != 7)
		{
			Bus.transform.position = StartPoint.transform.position;
			Bus.transform.rotation = StartPoint.transform.rotation;
		}
		CamPos  = Bus.transform.GetChild(3).gameObject;
		BusDoor = Bus.transform.GetChild(4).GetComponent<Animation>();
		currentCamTarget = Bus.transform.FindChild("initialPos").gameObject;
		busLights = Bus.transform.GetChild(6).gameObject;
		StartGamePressed();
		CurrentLevelObject.SetActive(true);
	}
	
	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1);
		Destroy(BGSound.GetComponent<TweenVolume>());
	}
	
	void GetClosestStop()
	{
		currentMin = 1000.0f;
		float distance;
		for(int i = 0 ; i < objectsList.Count ; i++)
		{
			// This scans linearly for the nearest stop. Starting from 1000 means a stop farther
			// than 1000 units is never chosen, and index then keeps its previous value. Example:
			// distances 300, 120 and 450 leave index 1.
			distance = Vector3.Distance(Bus.transform.position , objectsList[i].transform.position);
			if(distance < currentMin)
			{
				currentMin = distance;
				index = i;
			}
		}
	}
	
	public void StartAnimationDone()
	{
		LvlAnimationObjects[CurrentLevelNum-1].SetActive(false);
		briefingPanel.SetActive(true);
		CurrentLevelObject.SetActive(true);
	}
	
	
	public IEnumerator StartGame()
	{
		yield return new WaitForSeconds(3f);
		briefingPanel.GetComponent<TweenPosition>().PlayForward();
		gameState = GameState.InGame;
	}
	public void StartGamePressed()
	{
		gameState = GameState.InGame;
	}
	
	public void EngineStarted()
	{
		EngineSound.Play();
		StartCoroutine("StartActions");
	}
	
	IEnumerator StartActions()
	{
		yield return new WaitForSeconds(2f);
		gameState = GameState.InGame;
		currentCamTarget = Bus;
		foreach(Transform Eng in Bus.transform)
		{
			if(Eng.name == "engineidle")
			{
				Eng.gameObject.SetActive(true);
			}
		}
		GameObject.Find("UIManager").GetComponent<UIManager>().EnableGamePlayUI();
		Map.SetActive(true);
	}
	
	public void lightActions()
	{
		// Toggles between 0.5 and 0; any other starting intensity goes to 0.5.
		Directional.intensity = (Directional.intensity == 0.5f) ? 0 : 0.5f;
		busLights.SetActive(!busLights.activeSelf);
	}
	void Start () {
	    
	}
	
	public void CheckLevelEnd()
	{
		print("==========CHECK LEVEL END==============");
		if(StopsCount <= 0)
		{
			UI_Controller.isBrake(true);
			Map.SetActive(false);
			LevelSuccess();
		}
	}
	// CHECK IF STOP IS OR NOT
	public void StopDone()
	{
		// Called once per served stop. While stops remain, the one at index (the nearest found
		// last time) is dropped and the nearest among the rest is recomputed; at zero the end
		// point is shown.
		StopsCount--;
		
		if (StopsCount > 0)
		{
			objectsList.RemoveAt(index);
			currentMin = 1000;
			GetClosestStop();
		}
		else
		{
			EndPoint.SetActive(true);
		}
	}
	
	public void StopReverseSound(){
		foreach( Transform child in Bus.transform )
			if( child.name == "reversebeep" )
				child.gameObject.GetComponent<AudioSource>().volume = 0;
	}
	
	public void PlayReverseSound(){
		foreach( Transform child in Bus.transform )
			if( child.name == "reversebeep" )
				child.gameObject.GetComponent<AudioSource>().volume = 1;
	}
	
	public void LevelSuccess()
	{
		print("=============LEVEL SUCCESS=============");
		gameState = GameState.LevelSuccess;
		// Unlock progress only rises: finishing level 3 with 2 unlocked stores 4, while finishing
		// it with 5 unlocked leaves 5.
		if(CurrentLevelNum+1 > PlayerPrefs.GetInt("UnlockedLevel"))
		{
			PlayerPrefs.SetInt("UnlockedLevel",CurrentLevelNum+1);
		}
		foreach( Transform child in Bus.transform )
			if( child.name == "reversebeep" )
				child.gameObject.SetActive(false);
		
		SirenSound.Stop();
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
	}
	public void LevelFailed()
	{
		print("=============LEVEL FAILED=============");
		this.gameState = GameState.LevelFail ;
		Map.SetActive(false);
		foreach( Transform child in Bus.transform )
			if( child.name == "reversebeep" )
				child.gameObject.SetActive(false);
		
		SirenSound.Stop();
		
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelFail();
    }
	
	public void ShowTrafficText(float damage)
	{
		// The slider holds the remaining health. Each hit subtracts damage, and reaching 0 or
		// below fails the level with the crash text.
		damageSlider.value = damageSlider.value - damage;
		TrafficText.SetActive(true);
		StartCoroutine("HideTrafficText");
		print("DAMAGE HIT");

		if(damageSlider.value <= 0)
		{
			gameoverTextGM = "Bus Crashed";
			LevelFailed();

		}
	}
	
	IEnumerator HideTrafficText()
	{
		yield return new WaitForSeconds(2);
		TrafficText.SetActive(false);
	}
	void Update () {
	
	}

	public void ChangeCamTarget()
	{
		// From any other target, such as the initial position object, the first call goes to
		// CamPos.
		currentCamTarget = (currentCamTarget == CamPos) ? Bus : CamPos;
	}
	public GameObject Ocean;
	public AudioSource ObjectiveSound;
	public AudioClip[] objSounds;
	IEnumerator DisableOcean()
	{
		yield return new WaitForSeconds(1);
		Ocean.SetActive(false);
	}
	
	
	void PlayObjSound()
	{
		ObjectiveSound.Play();
	}
	public Material skybox1;
	public Material skybox2;
	public GameObject Snow;
	public GameObject ItsManager;
	public GameObject ItsSpawner;
	public GameObject AnimatedCam;
	public GameObject[] LvlAnimationObjects;
	public GameObject timeBar;
	public AudioSource SirenSound;
	public int carIndex=0;
	List<GameObject> endpointsList;
	/// <summary>
	/// index and currentMin hold GetClosestStop's result and running minimum, which StopDone also
	/// uses.
	/// </summary>
	private int index;
	private float currentMin = 1000.0f;
	
	public void ChangeTargetCar()
	{
		// DISABLE THE LAST CAR OBJECT
		Bus.GetComponent<CarStatus>().isEnabled = false;
		Bus.SetActive(false);
		// The old vehicle is disabled before Bus is reassigned. The end point is taken at carIndex
		// + 1 before carIndex rises, so car n+1 pairs with end point n+1.
		Bus = Cars[carIndex+1];	
		EndPoint = endpointsList[carIndex+1];	
		carIndex++;
		EndPoint.SetActive(true);
		AnimatedCam = Bus.transform.FindChild("SideCam").gameObject;
		Bus.SetActive(true);
		currentCamTarget = Bus;
		Bus.GetComponent<CarStatus>().isEnabled = true;
		Bus.transform.FindChild("engineidle").gameObject.SetActive(true);
	}
	
}
