/*
 * Runs a parking check at a level end point. While the player vehicle stays inside the trigger
 * with all stops done, a fill image counts up two seconds. After that, the vehicle is snapped onto
 * the point and braked, and the game UI is hidden. Timed coroutines then release the brake, either
 * move level 7 to its next car or ask GameManager to end the level, and finally deactivate this
 * end point. Leaving the trigger resets the count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndPointCollision : MonoBehaviour {

	GameManager GM;
	UIManager UI_Manager;
	UIController UI_Controller;
	public GameObject parkingImage;
	bool isDone;
	float curr_time;
	int LastCamPos;
	int lstManNum;
	GameObject AnimatedCam;
	GameObject MAN;


	// Use this for initialization
	void Start () {
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		parkingImage = GM.parkingImage;
		UI_Manager = GameObject.Find ("UIManager").GetComponent<UIManager>();
		UI_Controller = GameObject.Find ("UIController").GetComponent<UIController>();
		AnimatedCam = GM.AnimatedCam;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider ColObj){
		if (ColObj.tag == "Player") {
			parkingImage.GetComponent<Image>().fillAmount = 0;
			parkingImage.SetActive(true);
		}
	}
	void OnTriggerStay(Collider ColObj){
		// isDone makes the completion branch run only once, and StopsCount at zero or below means
		// every stop has been served.
		if (ColObj.tag == "Player" && GM.gameState == GameManager.GameState.InGame && GM.StopsCount <= 0 && !isDone) {
			print ("LEVELSUCESSSCHECKKK");

			if (curr_time <= 2) {
				curr_time += Time.deltaTime;
				// fillAmount is the elapsed fraction of two seconds; for example, curr_time 1
				// gives 0.5.
				parkingImage.GetComponent<Image> ().fillAmount = curr_time / 2;
			}
			else {
				LastCamPos = UI_Controller.CamPos;
				curr_time = 2;
				parkingImage.GetComponent<Image>().fillAmount = curr_time/2;
				parkingImage.SetActive(false);
				isDone = true;
				GM.Bus.transform.position = gameObject.transform.position;
				GM.Bus.transform.rotation = gameObject.transform.rotation;
				UI_Controller.CamPos = 0;
				UI_Manager.DisableGamePlayUI();
				UI_Controller.isBrake(true);
				// Level 8 skips the animated camera.
				if(GM.CurrentLevelNum != 8)
					AnimatedCam.SetActive(true);
				StartCoroutine("StartAnimations");
			}
		}
	}
	void OnTriggerExit(Collider colobj){
		if (colobj.tag == "Player") {
			curr_time = 0;
			parkingImage.GetComponent<Image>().fillAmount = 0;
			parkingImage.SetActive(false);
		}
	}
	
	/// <summary>
	/// After the delay, this spawns a prefab loaded from Resources by name at the bus's second
	/// child. It locks the prefab's rotation, sets its animator Speed to 1 and destroys it four
	/// seconds later.
	/// </summary>
	IEnumerator MakeMan1(string manObject, float time)
	{
		yield return new WaitForSeconds(time);
		//make first man appear
		GameObject Man1 = Instantiate(Resources.Load(manObject)) as GameObject;
		MAN = Man1;
		Man1.transform.position = GM.Bus.transform.GetChild(1).position;
		Man1.transform.rotation = GM.Bus.transform.GetChild(1).rotation;
		if(Man1.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.FreezeRotation)
			Man1.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		Man1.GetComponent<Animator>().SetFloat("Speed" , 1);
		Destroy(Man1 , 4f);
	}
		
		
	
	IEnumerator StartAnimations()
	{
		yield return new WaitForSeconds(4f);
		StartCoroutine("ChangeCam");
	}
	IEnumerator ChangeCam()
	{
		yield return new WaitForSeconds(1f);
		UI_Controller.isBrake(false);
		yield return new WaitForSeconds(1f);
		UI_Controller.CamPos = 0;
		if(GM.CurrentLevelNum == 7)
		{
			// carIndex starts at 0 and ChangeTargetCar raises it, so level 7 switches cars twice
			// (Cars[0] to Cars[1] to Cars[2]), and the third end point ends the level.
			if(GM.carIndex <= 1)
			{
				print("Change Target Car");
				UI_Manager.EnableGamePlayUI();
				GM.ChangeTargetCar();
			}
			else
			{
				GM.CheckLevelEnd();

			}
		}
		else
		{
			GM.CheckLevelEnd();

		}
		gameObject.SetActive(false);
	}
	IEnumerator BrakeBus()
	{
		yield return new WaitForSeconds(0.2f);
		UI_Controller.isBrake(true);
	}
}
