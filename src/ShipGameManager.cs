using UnityEngine;

/// <summary>
/// Ends the crane level, which has no GameManager.
/// </summary>
public class ShipGameManager : MonoBehaviour {

	public void ShowLevelSuccess()
	{
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
	}
}
