// The host's scenes, built in code as the game's scene files would set them; art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	static Dictionary<object, Action> scenes = new Dictionary<object, Action> {
		{ "LevelSelection", LevelSelectionScene }, { "scene 1", DrivingScene }, { "CraneScene", CraneScene } };

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3();
		o.SetActive(active);
		return o;
	}

	static void LevelSelectionScene()
	{
		LevelSelection menu = Make("LevelSelection").AddComponent<LevelSelection>();
		menu.LevelBtnParent = Make("LevelButtons");
		for (int i = 1; i <= 11; i++)
		{
			GameObject button = Make("Level" + i, menu.LevelBtnParent);
			button.AddComponent<Button>();
			Make("Lock", button);
		}
		menu.loadingimage = Make("LoadingImage", null, false);
		menu.MainCamera = Make("MainCamera");
		Make("BtnTap").AddComponent<AudioSource>();
		Make("BGsound").AddComponent<AudioSource>();
	}

	static UIManager Panels()
	{
		UIManager ui = Make("UIManager").AddComponent<UIManager>();
		ui.GamePlayUI = Make("GamePlayUI", ui.gameObject, false);
		ui.LevelSuccessPanel = Make("LevelSuccessPanel", ui.gameObject, false);
		ui.LevelFailPanel = Make("LevelFailPanel", ui.gameObject, false);
		ui.LevelFailText = Make("Reason", ui.LevelFailPanel).AddComponent<Text>();
		return ui;
	}

	// Children in the order GameManager reads them: 3 camera position, 4 door, 6 lights, 8 animated camera.
	static GameObject Vehicle(string name, float x)
	{
		GameObject vehicle = Make(name, null, false);
		vehicle.tag = "Player";
		vehicle.transform.position = new Vector3(x, 0, -20);
		vehicle.AddComponent<CarStatus>();
		vehicle.AddComponent<Collider>();
		foreach (string child in new[] { "Body", "ManPoint", "initialPos", "CamPos", "Door", "engineidle", "Lights", "reversebeep", "SideCam" })
			Make(child, vehicle, child != "engineidle" && child != "Lights" && child != "SideCam");
		vehicle.transform.GetChild(4).gameObject.AddComponent<Animation>();
		vehicle.transform.FindChild("engineidle").gameObject.AddComponent<AudioSource>();
		vehicle.transform.FindChild("reversebeep").gameObject.AddComponent<AudioSource>().volume = 0;
		return vehicle;
	}

	static GameObject Child(GameObject parent, string name, float z, bool active = true)
	{
		GameObject o = Make(name, parent, active);
		o.transform.position = new Vector3(0, 0, z);
		return o;
	}

	// Levels 1-4, 7, 8 and 10. Level 2 is timed, level 3 has snow, level 7 has three cars and end points and no stops.
	static void DrivingScene()
	{
		GameManager gm = Make("GameManager").AddComponent<GameManager>();
		gm.gameObject.AddComponent<TimerScript>();
		Make("UIController").AddComponent<UIController>();
		Panels();
		Make("BGsound").AddComponent<AudioSource>();
		gm.CameraMain = Make("MainCamera");
		gm.Directional = Make("DirectionalLight").AddComponent<Light>();
		gm.Directional.intensity = 0.5f;
		gm.TrafficText = Make("TrafficText", null, false);
		gm.parkingImage = Make("ParkingImage", null, false);
		gm.parkingImage.AddComponent<Image>();
		gm.timeBar = Make("TimeBar", null, false);
		gm.timeBar.AddComponent<Image>();
		gm.EngineSound = Make("EngineSound").AddComponent<AudioSource>();
		gm.ObjectiveSound = Make("ObjectiveSound").AddComponent<AudioSource>();
		gm.SirenSound = Make("Siren").AddComponent<AudioSource>();
		gm.SirenSound.Play();
		gm.damageSlider = Make("DamageSlider").AddComponent<Slider>();
		gm.damageSlider.value = 100;
		gm.mapCity1 = Make("MapCity1", null, false);
		gm.mapCity2 = Make("MapCity2", null, false);
		gm.Ocean = Make("Ocean");
		gm.Snow = Make("SnowFall", null, false);
		gm.briefingPanel = Make("BriefingPanel", null, false);
		gm.briefingPanel.AddComponent<TweenPosition>().to = new Vector3(0, 800, 0);
		gm.Cars = new[] { Vehicle("Car1", 0), Vehicle("Car2", 10), Vehicle("Car3", 20) };
		gm.Truck = Vehicle("Truck", 30);
		gm.Levels = new GameObject[10];
		gm.LvlAnimationObjects = new GameObject[10];
		gm.objSounds = new AudioClip[10];
		for (int n = 1; n <= 10; n++)
		{
			gm.objSounds[n - 1] = new AudioClip();
			gm.LvlAnimationObjects[n - 1] = Make("Intro" + n);
			GameObject level = gm.Levels[n - 1] = Make("Level" + n, null, false);
			Child(level, "START", n);
			for (int stop = 1; stop <= 2 && n != 7; stop++) Child(level, "Stop", 100 * stop);
			for (int end = 1; end <= (n == 7 ? 3 : 1); end++)
			{
				GameObject zone = Child(level, "EndPoint", 300 + 10 * end, end == 1);
				zone.AddComponent<Collider>();
				zone.AddComponent<EndPointCollision>();
			}
			if (n == 2) Make("30", level).tag = "time";
			if (n == 3) Make("Snow", level);
		}
	}

	// The crane holds CraneMovement and moves along its local z; the claw sits two levels below it, turned so
	// that its own z runs along its parent's y.
	static void CraneScene()
	{
		Make("GameManager").AddComponent<ShipGameManager>();
		Panels();
		GameObject crane = Make("Crane");
		crane.transform.localPosition = new Vector3(0, 0, 100);
		CraneMovement movement = crane.AddComponent<CraneMovement>();
		movement.CraneParent = crane;
		movement.LongArm = Make("LongArm", crane);
		movement.Clawobject = Make("Claw", movement.LongArm);
		movement.Clawobject.transform.localEulerAngles = new Vector3(-90, 0, 0);
		movement.Clawobject.AddComponent<CraneClawCollision>();
		movement.RightCollider = Make("Right");
		movement.LeftCollider = Make("Left");
		movement.moveRightButtn = Make("MoveRightBtn");
		movement.moveLeftButtn = Make("MoveLeftBtn");
		movement.turnRightBtn = Make("TurnRightBtn");
		movement.turnLeftBtn = Make("TurnLeftBtn");
		movement.ClawupBtn = Make("ClawUpBtn");
		movement.clawDownbtn = Make("ClawDownBtn");
		Make("Container").transform.position = new Vector3(-1850, 5.1f, 22.4f);
		Make("Container").transform.position = new Vector3(-1860, 5.1f, 22.4f);
		Make("ContainerPositionObj");
	}
}
