/*
 * Moves a crane on each physics step, driven either by held keys or by flags that on-screen
 * buttons set. The arm turns, the crane body slides along its local z between 70 and 130, and the
 * claw rises and lowers between two local heights. Each press method sets a flag and the matching
 * Stop method clears it. Reaching a limit also clears the flag and hides the button for that
 * direction, and moving the other way shows it again. CraneClawCollision clears canMoveLeft and
 * canMoveRight when the claw hits the turn limits.
 */
using UnityEngine;

public class CraneMovement : MonoBehaviour {

	public GameObject CraneParent;
	public GameObject LongArm;
	public GameObject Clawobject; 
	public GameObject RightCollider;
	public GameObject LeftCollider;
	public GameObject moveRightButtn;
	public GameObject moveLeftButtn;
	public GameObject turnRightBtn;
	public GameObject turnLeftBtn;
	public GameObject ClawupBtn;
	public GameObject clawDownbtn;
	[HideInInspector]
	public bool moveRight;
	[HideInInspector]
	public bool moveLeft;
	[HideInInspector]
	public bool turnRight;
	[HideInInspector]
	public bool turnLeft;
	[HideInInspector]
	public bool clawup;
	[HideInInspector]
	public bool clawdown;
	public bool canMoveRight = true;
	public bool canMoveLeft = true;
	void Start () {
	
	}
	

	void FixedUpdate () {
		// TURN LEFT AND RIGHT
		if(Input.GetKey(KeyCode.A) || turnLeft){
			canMoveRight = true;
			turnRightBtn.SetActive(true);
			// This turns the arm 0.5 degrees per physics step; at the default 50 steps a second
			// that is 25 degrees a second.
			if(canMoveLeft)
				LongArm.transform.Rotate(LongArm.transform.up, -.50f , Space.Self );
		}
		
		if(Input.GetKey(KeyCode.D) || turnRight){
			canMoveLeft = true;
			turnLeftBtn.SetActive(true);
			
			if(canMoveRight)
				LongArm.transform.Rotate(LongArm.transform.up, .50f, Space.Self );
		}
		
		// MOVE FORWARDS AND BACKWARDS
		
		if (Input.GetKey(KeyCode.I) || moveRight)
		{
			moveLeftButtn.SetActive(true);
			if(CraneParent.transform.localPosition.z < 130)
			{
				CraneParent.transform.Translate(new Vector3(0,0,0.3f),  Space.Self );
				// The two limit colliders are moved by the same step, so they follow the crane
				// body.
				RightCollider.transform.Translate(new Vector3(0,0,0.3f),  Space.Self );
				LeftCollider.transform.Translate(new Vector3(0,0,0.3f),  Space.Self );
			}
			else
			{
				// Example: at z 129.9 one step moves the body to 130.2. The next step lands here,
				// clearing the flag and hiding the button until a backwards move shows it again.
				moveRight = false;
				moveRightButtn.SetActive(false);
				
			}
			
		}
		if (Input.GetKey(KeyCode.Y) || moveLeft)
		{
			moveRightButtn.SetActive(true);
			if(CraneParent.transform.localPosition.z > 70)
			{
				CraneParent.transform.Translate(new Vector3(0,0,-0.3f),  Space.Self );
				RightCollider.transform.Translate(new Vector3(0,0,-0.3f),  Space.Self );
				LeftCollider.transform.Translate(new Vector3(0,0,-0.3f),  Space.Self );
			}
			else
			{
				moveLeft = false;
				moveLeftButtn.SetActive(false);
				
			}
		}
		
		// MOVE CLAW UP AND DOWN
		
		if (Input.GetKey(KeyCode.W) || clawup)
		{
			clawDownbtn.SetActive(true);
			if(Clawobject.transform.localPosition.y < 1.227645e-2f)
			{
				Clawobject.transform.Translate(new Vector3(0,0,0.15f),  Space.Self );
			}
			else
			{
				ClawupBtn.SetActive(false);
				clawup = false;
			}
		}
		if (Input.GetKey(KeyCode.S) || clawdown)
		{
			ClawupBtn.SetActive(true);
			if(Clawobject.transform.localPosition.y > -0.03004426f)
			{
				Clawobject.transform.Translate(new Vector3(0,0,-0.15f) , Space.Self );
			}
			else
			{
				clawDownbtn.SetActive(false);
				clawdown = false;
			}
		}
	}
	
	public void MoveRight()
	{
		moveRight = true;
	}
	public void MoveLeft()
	{
		
		moveLeft = true;
	}
	public void TurnRight()
	{
		turnRight = true;
	}
	public void TurnLeft()
	{
		turnLeft = true;
	}
	public void Clawup()
	{
		clawup = true;
	}
	public void Clawdown()
	{
		clawdown = true;
	}
	
	public void StopMoveRight()
	{
		moveRight = false;
	}
	public void StopMoveLeft()
	{
		moveLeft = false;
	}
	public void StopTurnRight()
	{
		turnRight = false;
	}
	public void StopTurnLeft()
	{
		turnLeft = false;
	}
	public void StopClawup()
	{
		clawup = false;
	}
	public void StopClawDown()
	{
		clawdown = false;
	}
}
