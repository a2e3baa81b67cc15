using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a timed level's seconds down while in game, shown as the fill of the time bar. At zero the
/// level fails with "Time Up".
/// </summary>
public class TimerScript : MonoBehaviour {

	public bool canCountDown;
	public int countDownSeconds;
	float elapsed;
	GameManager GM;

	void Start () {
		GM = GetComponent<GameManager>();
	}

	void Update () {
		if(!canCountDown || GM.gameState != GameManager.GameState.InGame)
			return;
		elapsed += Time.deltaTime;
		GM.timeBar.GetComponent<Image>().fillAmount = 1 - elapsed / countDownSeconds;
		if(elapsed >= countDownSeconds)
		{
			canCountDown = false;
			GM.gameoverTextGM = "Time Up";
			GM.LevelFailed();
		}
	}
}
