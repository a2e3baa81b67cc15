/*
 * Runs the claw's contact logic in a crane level. Colliders named "Right" and "Left" stop the arm
 * from turning further. A "Container" hit attaches the container to the claw, and a
 * "ContainerPositionObj" hit drops it at one of two fixed spots. The second drop freezes the
 * crane's inputs and schedules the level-success screen.
 */
using UnityEngine;
using System.Collections;

public class CraneClawCollision : MonoBehaviour
{
	CraneMovement Parent;
	bool isLoaded;
	int count = 0;
	GameObject container;  

	// Use this for initialization
	void Start () {
		// The CraneMovement is two levels up the hierarchy, and Start must run before any
		// collision or Parent is still null.
		Parent = gameObject.transform.parent.parent.GetComponent<CraneMovement> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision ColObj)
	{
		print (ColObj.gameObject.name);
		// RIGHT TRIGGER
		if (ColObj.gameObject.name == "Right") {
			// This blocks only further right turning; a left turn in CraneMovement.FixedUpdate
			// sets canMoveRight back to true.
			Parent.canMoveRight = false;
			Parent.canMoveLeft = true;
			Parent.turnRightBtn.SetActive (false);
			Parent.turnRight = false;
		}

		//LEFT TRIGGER
		if (ColObj.gameObject.name == "Left") {
			Parent.canMoveLeft = false;
			Parent.canMoveRight = true;
			Parent.turnLeftBtn.SetActive (false);
			Parent.turnLeft = false;
		}

		// CONTAINER 
		if (ColObj.gameObject.name == "Container" && !isLoaded) {
			// isLoaded keeps a second container from attaching while one is held, and count
			// numbers the pickups so the drop can tell the first from the second.
			isLoaded = true;
			count++;
			container = ColObj.gameObject;
			ColObj.transform.parent = gameObject.transform;
			ColObj.transform.localPosition = new Vector3 (0, 0, -92.7f);
			container.transform.localEulerAngles = new Vector3 (0, 0, -90);
		}

		// CONTAINER RELEASE points
		if (ColObj.gameObject.name == "ContainerPositionObj" && isLoaded) {

			container.transform.parent = null;			
			// count was raised at pickup, so the first drop sees 1 and the second sees 2.
			if (count == 1) {
				container.transform.position = new Vector3 (-1873.5f, 5.1f, 22.4f);
				container.transform.eulerAngles = new Vector3 (-90, -89.1601f, 0);
			} else {
				container.transform.position = new Vector3 (-1881.64f, 5.1f, 22.4f);
				container.transform.eulerAngles = new Vector3 (-90, -89.1601f, 0);
				Parent.moveRight = false;
				Parent.moveLeft = false;
				Parent.turnLeft = false;
				Parent.turnRight = false;
				Parent.clawup = false;
				Parent.clawdown = false;
				StartCoroutine("CallLevelSuccess");
			}

			isLoaded = false;
		}
	}

	IEnumerator CallLevelSuccess()
	{
		// Progress only rises, as in GameManager.LevelSuccess.
		if(PlayerPrefs.GetInt("UnlockedLevel") < 6)
			PlayerPrefs.SetInt("UnlockedLevel",6);
		yield return new WaitForSeconds(2);

		GameObject.Find("GameManager").GetComponent<ShipGameManager> ().ShowLevelSuccess ();
	}
}
