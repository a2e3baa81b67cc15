using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides the gameplay controls and the level's end panels.
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject GamePlayUI;
	public GameObject LevelSuccessPanel;
	public GameObject LevelFailPanel;
	public Text LevelFailText;

	public void DisableGamePlayUI()
	{
		GamePlayUI.SetActive(false);
	}
	public void EnableGamePlayUI()
	{
		GamePlayUI.SetActive(true);
	}
	public void ShowLevelSuccess()
	{
		LevelSuccessPanel.SetActive(true);
	}
	// The reason is the one GameManager set before LevelFailed.
	public void ShowLevelFail()
	{
		LevelFailText.text = GameObject.Find("GameManager").GetComponent<GameManager>().gameoverTextGM;
		LevelFailPanel.SetActive(true);
	}
}
