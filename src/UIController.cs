using UnityEngine;

/// <summary>
/// Keeps the camera position number and the vehicle's brake.
/// </summary>
public class UIController : MonoBehaviour {

	public int CamPos;
	public bool brake;

	public void isBrake(bool state)
	{
		brake = state;
	}
}
