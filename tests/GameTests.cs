using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game played from the start's own scenes, as the player would; then the rules it rests on.
public class GameTests
{
	public GameTests() { PlayerPrefs.DeleteAll(); }

	static GameObject O(string name) { return Host.Find(name); }
	static T C<T>(string name) where T : Component { return O(name).GetComponent<T>(); }
	static GameManager GM { get { return C<GameManager>("GameManager"); } }
	static CraneMovement Crane { get { return C<CraneMovement>("Crane"); } }
	static int Unlocked { get { return PlayerPrefs.GetInt("UnlockedLevel"); } }
	static bool On(string name) { return O(name).activeInHierarchy; }
	static string Play(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string line in lines) Host.Run(line); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
	static void Level(int n)
	{
		PlayerPrefs.SetInt("CurrentLevel", n);
		Play("load scene 1");
	}
	static void Park(string car) { Play("enter EndPoint " + car, "stay EndPoint " + car + " 2.1", "wait 6"); }
	static void TakeAndRelease(string container) { Play("touch Claw " + container, "touch Claw ContainerPositionObj"); }
	static void Failed(string reason)
	{
		Assert.Equal(GameState.LevelFail, GM.gameState);
		Assert.True(On("LevelFailPanel"));
		Assert.Equal(reason, C<Text>("Reason").text);
	}
	static bool Interactable(int level) { return C<Button>("Level" + level).interactable && !O("Level" + level).transform.GetChild(0).gameObject.activeSelf; }

	[Fact]
	public void LevelSelectionOpensUnlockedLevels()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		string output = Play("load LevelSelection");
		Assert.True(Interactable(3));
		Assert.False(C<Button>("Level4").interactable);
		Assert.True(O("Level4").transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("ads: screen Level Selection", output);
		Assert.Contains("ads: banner LevelSelection", output);
	}

	[Fact]
	public void ChoosingALevelLoadsItsScene()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Play("load LevelSelection");
		AudioSource tap = C<AudioSource>("BtnTap");
		GameObject loading = O("LoadingImage");
		string output = Play("click LevelSelection LevelSelectBtnPressed 5");
		Assert.True(tap.isPlaying);
		Assert.True(loading.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Contains("ads: banners destroyed", output);
		Assert.Contains("ads: interstitial Loading", output);
		Assert.NotNull(O("Crane"));
	}

	[Fact]
	public void BackLoadsBuildIndexZeroWithTheTapOnlyWhenSoundIsOn()
	{
		Play("load LevelSelection");
		AudioSource tap = C<AudioSource>("BtnTap");
		Assert.Contains("scene 0 is not part", Play("click LevelSelection BackBtnPressed"));
		Assert.False(tap.isPlaying);
		PlayerPrefs.SetInt("Sound", 1);
		Play("click LevelSelection BackBtnPressed");
		Assert.True(tap.isPlaying);
	}

	[Fact]
	public void EachDrivingLevelIsSetUp()
	{
		foreach (var (n, vehicle, map) in new[] { (1, "Car1", "MapCity1"), (2, "Car2", "MapCity1"), (3, "Car3", "MapCity1"), (4, "Truck", "MapCity1"), (7, "Car1", "MapCity2"), (8, "Truck", "MapCity2"), (10, "Car2", "MapCity1") })
		{
			Level(n);
			Assert.Same(O(vehicle), GM.Bus);
			Assert.Same(O(map), GM.Map);
			Assert.True(C<CarStatus>(vehicle).isEnabled);
			Assert.Equal(n == 7 ? 0 : 2, GM.StopsCount);
			Assert.Equal(n == 4 || n == 7 || n == 8, GM.EndPoint.activeSelf);
			Assert.Equal(n == 2, On("TimeBar") && C<TimerScript>("GameManager").canCountDown);
			Assert.Equal(n == 3, On("SnowFall"));
			Assert.Equal(n != 7, Vector3.Distance(GM.Bus.transform.position, GM.StartPoint.transform.position) < 0.01f);
			Assert.Equal(GameState.InGame, GM.gameState);
			Assert.False(C<AudioSource>("ObjectiveSound").isPlaying);
			Play("wait 2");
			Assert.True(C<AudioSource>("ObjectiveSound").isPlaying);
			Assert.True(C<AudioSource>("BGsound").volume < 1);
			Assert.Null(C<TweenVolume>("BGsound"));
			Assert.False(On("Ocean"));
		}
	}

	[Fact]
	public void TimeUpFailsTheTimedLevel()
	{
		Level(2);
		Play("wait 29");
		Assert.Equal(GameState.InGame, GM.gameState);
		Assert.InRange(C<Image>("TimeBar").fillAmount, 0.02f, 0.04f);
		Play("wait 1.1");
		Failed("Time Up");
	}

	[Fact]
	public void TheLastStopShowsTheEndPoint()
	{
		Level(1);
		Play("click GameManager StopDone");
		Assert.Equal(1, GM.StopsCount);
		Assert.False(GM.EndPoint.activeSelf);
		Play("click GameManager StopDone");
		Assert.True(GM.EndPoint.activeSelf);
	}

	[Fact]
	public void DamageDownToZeroCrashesTheBus()
	{
		Level(1);
		Play("click GameManager ShowTrafficText 40");
		Assert.Equal(60, GM.damageSlider.value);
		Assert.True(On("TrafficText"));
		Assert.Equal(GameState.InGame, GM.gameState);
		Play("wait 2.1");
		Assert.False(On("TrafficText"));
		Play("click GameManager ShowTrafficText 60");
		Failed("Bus Crashed");
	}

	[Fact]
	public void ParkingEndsTheLevel()
	{
		Level(1);
		Play("click GameManager StopDone", "click GameManager StopDone", "enter EndPoint Car1", "stay EndPoint Car1 1");
		Assert.InRange(C<Image>("ParkingImage").fillAmount, 0.45f, 0.55f);
		Play("exit EndPoint Car1");
		Assert.Equal(0, C<Image>("ParkingImage").fillAmount);
		Assert.False(On("ParkingImage"));
		Play("enter EndPoint Car1", "stay EndPoint Car1 2.1");
		Assert.Equal(0, Vector3.Distance(O("Car1").transform.position, GM.EndPoint.transform.position));
		Assert.True(C<UIController>("UIController").brake);
		Assert.True(O("Car1").transform.FindChild("SideCam").gameObject.activeSelf);
		Play("wait 5.5");
		Assert.False(C<UIController>("UIController").brake);
		Assert.Equal(GameState.InGame, GM.gameState);
		Play("wait 0.5");
		Assert.Equal(GameState.LevelSuccess, GM.gameState);
		Assert.Equal(2, Unlocked);
		Assert.False(O("Car1").transform.FindChild("reversebeep").gameObject.activeSelf);
		Assert.False(C<AudioSource>("Siren").isPlaying);
		Assert.True(On("LevelSuccessPanel"));
	}

	[Fact]
	public void Level7DrivesThreeCarsInTurn()
	{
		Level(7);
		Park("Car1");
		Assert.Same(O("Car2"), GM.Bus);
		Assert.False(O("Car1").activeSelf || C<CarStatus>("Car1").isEnabled);
		Assert.True(C<CarStatus>("Car2").isEnabled && GM.EndPoint.activeSelf);
		Assert.True(On("GamePlayUI"));
		Park("Car2");
		Assert.Same(O("Car3"), GM.Bus);
		Park("Car3");
		Assert.Equal(GameState.LevelSuccess, GM.gameState);
		Assert.Equal(8, Unlocked);
	}

	[Fact]
	public void EngineStartShowsTheGame()
	{
		Level(1);
		Play("click GameManager EngineStarted");
		Assert.True(GM.EngineSound.isPlaying);
		Play("wait 2.1");
		Assert.Same(GM.Bus, GM.currentCamTarget);
		Assert.True(On("engineidle") && On("GamePlayUI") && On("MapCity1"));
	}

	[Fact]
	public void LightsToggle()
	{
		Level(1);
		Play("click GameManager lightActions");
		Assert.Equal(0, GM.Directional.intensity);
		Assert.True(On("Lights"));
		Play("click GameManager lightActions");
		Assert.Equal(0.5f, GM.Directional.intensity);
		Assert.False(O("Lights").activeSelf);
	}

	[Fact]
	public void ReverseBeepOnAndOff()
	{
		Level(1);
		Play("click GameManager PlayReverseSound");
		Assert.Equal(1, C<AudioSource>("reversebeep").volume);
		Play("click GameManager StopReverseSound");
		Assert.Equal(0, C<AudioSource>("reversebeep").volume);
	}

	[Fact]
	public void CameraSwitchesTarget()
	{
		Level(1);
		Play("click GameManager ChangeCamTarget");
		Assert.Same(GM.CamPos, GM.currentCamTarget);
		Play("click GameManager ChangeCamTarget");
		Assert.Same(GM.Bus, GM.currentCamTarget);
	}

	[Fact]
	public void IntroThenBriefingSlidesAway()
	{
		Level(1);
		Play("click GameManager StartAnimationDone");
		Assert.False(On("Intro1"));
		Assert.True(On("BriefingPanel") && On("Level1"));
		Play("click GameManager StartGame", "wait 2.9");
		Assert.Equal(0, O("BriefingPanel").transform.localPosition.y);
		Play("wait 1.2");
		Assert.Equal(800, O("BriefingPanel").transform.localPosition.y);
		Assert.Equal(GameState.InGame, GM.gameState);
	}

	[Fact]
	public void CraneMovesWithinItsLimits()
	{
		Play("load CraneScene", "key I 110");
		Assert.InRange(O("Crane").transform.localPosition.z, 130, 130.31f);
		Assert.False(On("MoveRightBtn"));
		Play("click Crane MoveLeft", "wait 5");
		Assert.InRange(O("Crane").transform.localPosition.z, 69.69f, 70);
		Assert.False(Crane.moveLeft || On("MoveLeftBtn"));
		Assert.True(On("MoveRightBtn"));
		Play("key W 2");
		Assert.Equal(0.15f, O("Claw").transform.localPosition.y, 3);
		Assert.False(On("ClawUpBtn"));
		Play("click Crane Clawdown", "wait 0.1");
		Assert.Equal(-0.15f, O("Claw").transform.localPosition.y, 3);
		Assert.False(Crane.clawdown || On("ClawDownBtn"));
		Assert.True(On("ClawUpBtn"));
		Play("key D 10");
		Assert.Equal(0.087f, (O("LongArm").transform.rotation * new Vector3(0, 0, 1)).x, 3);
		Play("click Crane TurnLeft", "wait 0.2", "click Crane StopTurnLeft", "wait 0.2");
		Assert.Equal(0, (O("LongArm").transform.rotation * new Vector3(0, 0, 1)).x, 3);
	}

	[Fact]
	public void TwoContainersSetDownEndTheCraneLevel()
	{
		Play("load CraneScene", "touch Claw Right", "key D 5");
		Assert.False(Crane.canMoveRight || On("TurnRightBtn"));
		Assert.Equal(0, (O("LongArm").transform.rotation * new Vector3(0, 0, 1)).x, 3);
		Play("key A 1", "touch Claw Left");
		Assert.True(Crane.canMoveRight && On("TurnRightBtn"));
		Assert.False(Crane.canMoveLeft || On("TurnLeftBtn"));
		Play("touch Claw Container");
		Assert.Same(O("Claw").transform, O("Container").transform.parent);
		Play("touch Claw ContainerPositionObj");
		Assert.Null(O("Container").transform.parent);
		Assert.Equal(0, Vector3.Distance(new Vector3(-1873.5f, 5.1f, 22.4f), O("Container").transform.position), 3);
		Play("click Crane MoveRight");
		TakeAndRelease("Container#2");
		Assert.Equal(0, Vector3.Distance(new Vector3(-1881.64f, 5.1f, 22.4f), O("Container#2").transform.position), 3);
		Assert.False(Crane.moveRight);
		Assert.Equal(6, Unlocked);
		Play("wait 1.9");
		Assert.False(On("LevelSuccessPanel"));
		Play("wait 0.2");
		Assert.True(On("LevelSuccessPanel"));
	}

	[Fact]
	public void TheClawTakesOneContainerAtATimeAndReleasesOnlyWhenLoaded()
	{
		Play("load CraneScene", "touch Claw ContainerPositionObj", "touch Claw Container", "touch Claw Container#2");
		Assert.Null(O("Container#2").transform.parent);
		Play("touch Claw ContainerPositionObj");
		TakeAndRelease("Container#2");
		Assert.Equal(0, Vector3.Distance(new Vector3(-1881.64f, 5.1f, 22.4f), O("Container#2").transform.position), 3);
	}

	[Fact]
	public void EachLevelNumberLoadsItsSceneAndOthersNone()
	{
		for (int n = 1; n <= 12; n++)
		{
			Play("load LevelSelection");
			string output = Play("click LevelSelection LevelSelectBtnPressed " + n);
			Assert.Equal(n, PlayerPrefs.GetInt("CurrentLevel"));
			if (n == 12) Assert.DoesNotContain("host:", output);
			else Assert.Contains(n == 5 ? "loading CraneScene" : n == 6 ? "BoatScene is" : n == 9 ? "PlaneScene is" : n == 11 ? "BoatScene2 is" : "loading scene 1", output);
		}
	}

	[Fact]
	public void UnlockedLevelDefaultsToOneAndNeverFalls()
	{
		Play("load LevelSelection");
		Assert.True(Interactable(1));
		Assert.False(Interactable(2));
		PlayerPrefs.SetInt("UnlockedLevel", 5);
		Level(1);
		Play("click GameManager StopDone", "click GameManager StopDone", "click GameManager CheckLevelEnd");
		Assert.Equal(GameState.LevelSuccess, GM.gameState);
		Assert.Equal(5, Unlocked);
		PlayerPrefs.SetInt("UnlockedLevel", 9);
		Play("load CraneScene");
		TakeAndRelease("Container");
		TakeAndRelease("Container#2");
		Assert.Equal(9, Unlocked);
	}

	[Fact]
	public void NoParkingBeforeEveryStopIsDone()
	{
		Level(4);
		Play("enter EndPoint Truck", "stay EndPoint Truck 3", "click GameManager CheckLevelEnd");
		Assert.Equal(0, C<Image>("ParkingImage").fillAmount);
		Assert.Equal(GameState.InGame, GM.gameState);
		Assert.False(On("LevelSuccessPanel"));
	}
}
