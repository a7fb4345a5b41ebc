// Builds a level's scene from code, as the engine would load it from the level's scene file: each
// object that the scripts' fields and look-ups reach, named like the field. The player starts on foot.
using UnityEngine;
using UnityEngine.UI;

public static class Scene {
	// Covers each level's cutscene in LevelStart; the other levels have none.
	static readonly float[] levelStartTimes = {1, 1, 1, 12, 10.5f, 28.5f, 15.5f, 20.5f, 20, 12, 10.5f, 7.5f, 10};

	/// <summary>
	/// Parent is set before localPosition, so (x, y, z) is relative to the parent, or a world
	/// position when parent is null; a destroyed parent counts as null through the implicit bool.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y, float z) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Hud (GameObject cam, string name, bool active) {
		GameObject g = Make(name, cam, 0, 0, 1);
		g.SetActive(active);
		return g;
	}

	static GameObject Box (GameObject g, string tag, float x, float y, float z) {
		g.tag = tag;
		g.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
		return g;
	}

	// Walks from where it stands to (dx, 0, dz) further on, and back.
	static T Walker<T> (GameObject g, float dx, float dz, float speed) where T : charterscript2, new() {
		// The path is a root object at the walker's world start, so point0 is the start itself and
		// point1 lies (dx, 0, dz) from it; the walker at (-60, 1, 0) with dz 10 turns at (-60, 1,
		// 10).
		GameObject path = Make(g.name + "Path", null, g.transform.position.x, g.transform.position.y, g.transform.position.z);
		Make("point0", path, 0, 0, 0);
		Make("point1", path, dx, 0, dz);
		T walker = g.AddComponent<T>();
		walker.pathsGiven = path;
		walker.speed = speed;
		return walker;
	}

	static Image Control (GameObject cam, string name) {
		// The image starts disabled, so ScreenText skips this object even though it is active,
		// until a script enables the Image.
		Image image = Hud(cam, name, true).AddComponent<Image>();
		image.enabled = false;
		return image;
	}

	/// <summary>
	/// Application.LoadLevel calls this through Application.build after clearing the scene; scripts
	/// added here get their Start on the next Engine.Frame.
	/// </summary>
	public static void Build (int level) {
		GameObject cam = Make("MainCamera", null, 0, 10, -20);
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		// Level 2 gets only the car chooser and three cars at x 10, 20 and 30, all tagged Player;
		// the camera has no children there, so ScreenText lists no HUD.
		if (level == 2) {
			// The menu: the car select screen.
			Make("RCCCarChange", null, 0, 0, 0).AddComponent<RCCCarChange>();
			for (int i = 1; i <= 3; i++) Make("car" + i, null, 10 * i, 0.5f, 0).tag = "Player";
			return;
		}
		TimeController tc = cam.AddComponent<TimeController>();
		GameDialogs dialogs = cam.AddComponent<GameDialogs>();
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		tc.cam = camera;
		tc.mainCam = tc.maincamera = cam;
		tc.timeTM = Hud(cam, "timeTM", true).AddComponent<TextMesh>();
		tc.eneCounter = Hud(cam, "eneCounter", true).AddComponent<TextMesh>();
		// A tap at screen point (750, 440) meets it.
		tc.buttonPaused = Box(Make("Paused", cam, 350, 200, 5), "Untagged", 60, 60, 60);
		dialogs.dialogFailed = Hud(cam, "dialogFailed", false);
		dialogs.dialogSuccess = Hud(cam, "dialogSuccess", false);
		dialogs.dialogTimesUp = Hud(cam, "dialogTimesUp", false);
		dialogs.dialogPaused = Hud(cam, "dialogPaused", false);
		tc.gas = Control(cam, "gas").gameObject;
		tc.brake = Control(cam, "brake").gameObject;
		tc.left = Control(cam, "left").gameObject;
		tc.right = Control(cam, "right").gameObject;
		tc.handbrake = Control(cam, "handbrake").gameObject;
		tc.joyStick = Hud(cam, "joyStick", true);
		tc.BtnCar = Hud(cam, "BtnCar", true);
		tc.BtnCharacter = Hud(cam, "BtnCharacter", false);
		tc.btnPunch = Hud(cam, "btnPunch", true);
		GameObject btnRobo = Hud(cam, "btnRobo", true);
		GameObject joy1 = Hud(cam, "joy1", true), joy2 = Hud(cam, "joy2", true);
		GameObject[] sniperUI = {Hud(cam, "sniperUI0", false), Hud(cam, "sniperUI1", false)};
		GameObject sniper = Hud(cam, "sniper", false);
		GameObject md = Hud(cam, "Md", false);
		TextMesh levelFailComment = Hud(cam, "levelFailComment", true).AddComponent<TextMesh>();
		// No field set here keeps TimerDisplay; scripts can reach it by its name alone.
		Hud(cam, "TimerDisplay", true).AddComponent<TextMesh>();
		GameObject healthBar = Hud(cam, "healthBar", true);

		tc.emptyObj = Make("emptyObj", null, 0, 0, 0);
		tc.carCube = Make("carCube", null, 0, 0.5f, 0);
		tc.robotCube = Make("robotCube", null, 0, 0, 0);
		tc.Character = Make("Character", null, 0, 0, 0);
		Make("gun", tc.Character, 0, 1, 0).AddComponent<fireController>();
		tc.carCam = Make("carCam", null, -10, 3, -8);
		tc.carCam.AddComponent<Camera>();
		tc.carCam.SetActive(false);
		// The car's Rigidbody makes Engine.Collide test it against every other enabled box, such
		// as the traffic and enemy boxes.
		GameObject car = tc.car = Box(Make("car", null, -10, 0.5f, 0), "Untagged", 2, 1.5f, 4);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>().enabled = false;
		Make("carRoof", car, 0, 1, 0);
		// Six of the dialogs' control fields point at emptyObj, so opening a dialog on foot
		// toggles emptyObj in their place; the car button, joystick and punch button below are the
		// real ones.
		dialogs.gas = dialogs.brake = dialogs.left = dialogs.right = dialogs.handBrake = dialogs.btn_Character = tc.emptyObj;
		dialogs.btn_Car = tc.BtnCar;
		dialogs.joystick = tc.joyStick;
		dialogs.btn_Punch = tc.btnPunch;
		dialogs.Player = tc.Character;

		VehicleCollisionDetecter detecter = car.AddComponent<VehicleCollisionDetecter>();
		detecter.carcamera = tc.carCam;
		detecter.gas = tc.gas;
		detecter.back = tc.brake;
		detecter.handBrake = tc.handbrake;
		detecter.right = tc.right;
		detecter.left = tc.left;
		detecter.btnRobo = btnRobo;
		detecter.healthBar = healthBar;
		detecter.levelFailComment = levelFailComment;
		detecter.traficCars = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			GameObject trafic = detecter.traficCars[i] = Make("traficCar" + (i + 1), null, -40, 0.5f, 20 * i);
			// charterscript2 hides GameObject.tag with its own int, so this sets 1 or 2 on the
			// script while the object's string tag stays Untagged.
			Walker<charterscript2>(trafic, -20, 0, 3).tag = i + 1;
			// The tagged box is a child at the car's own spot, so hits land on trafic1 or trafic2,
			// which move along with their walking parent.
			Box(Make("trafic" + (i + 1), trafic, 0, 0, 0), "trafic", 2, 1.5f, 4);
		}
		GameObject walker = Box(Make("walker", null, -60, 1, 0), "walker", 1, 2, 1);
		Walker<charterscript4>(walker, 0, 10, 1);
		walker.AddComponent<Animation>();
		string[] robos = {"roboCar", "roboCar2", "roboCar3"};
		GameObject[] robots = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Each robo car is an empty root at x -80 and z 0, 20 or 40, with a Body child that
			// carries the box and the robo name as its tag.
			Box(Make(robos[i] + "Body", Make(robos[i], null, -80, 0.5f, 20 * i), 0, 0, 0), robos[i], 2, 1.5f, 4);
			robots[i] = Make(i == 0 ? "robot" : "robot" + (i + 1), null, -100, 1, 20 * i);
			// Only robot2 (i = 1) starts active; each robot paces 10 units in z from x -100.
			robots[i].SetActive(i == 1);
			robots[i].AddComponent<Animation>();
			Walker<charterscript2>(robots[i], 0, 10, 1);
		}
		detecter.robot = robots[0];
		detecter.robot2 = robots[1];
		detecter.robot3 = robots[2];
		detecter.roboPath = Make("roboPath", null, -100, 1, 60);
		Make("point0", detecter.roboPath, 0, 0, 0);
		Make("point1", detecter.roboPath, 0, 0, 10);
		// The most that a level's kill target asks for, in a row across the gun's line.
		for (int i = 0; i < 10; i++) {
			// Enemies stand 5 apart from x 20 to 65 at z 30 and pace to z 34 and back.
			GameObject enemy = Box(Make("enemy" + (i + 1), null, 20 + 5 * i, 1, 30), "Enemy", 1, 2, 1);
			enemy.AddComponent<Animation>();
			Walker<charterscript2>(enemy, 0, 4, 1);
			enemy.AddComponent<LookAtTarget1>().target = car.transform;
			enemy.GetComponent<LookAtTarget1>().enabled = false;
		}
		Make("Timer", null, 0, 0, 0).AddComponent<Timer>();

		LevelStart start = Make("LevelStart", null, 50, 0, -20).AddComponent<LevelStart>();
		start.gameObject.AddComponent<AudioSource>();
		start.reactSound = new AudioClip { name = "reactSound" };
		start.punchSound = new AudioClip { name = "punchSound" };
		start.deathSound = new AudioClip { name = "deathSound" };
		// Levels 0 to 12 take their cutscene length from the table (level 5 gives 28.5); level 13
		// and up fall back to 1.
		start.levelStartTime = level < levelStartTimes.Length ? levelStartTimes[level] : 1;
		start.Md = md;
		start.car = car;
		string[] actors = {"ene1", "ene2", "ene3", "ene4", "ene5", "ene6", "door", "police1", "police2", "prisonar1", "prisonar2", "carPoint", "StepSound"};
		GameObject[] ene = new GameObject[actors.Length];
		for (int k = 0; k < actors.Length; k++) {
			// The 13 actors stand 3 apart from x 60 (ene1) to 96 (StepSound) at z -20, each with a
			// stop point 15 back at z -35.
			GameObject actor = ene[k] = Make(actors[k], null, 60 + 3 * k, 0, -20);
			actor.AddComponent<Animation>();
			actor.AddComponent<AudioSource>().enabled = false;
			actor.AddComponent<Rigidbody>();
			// Walker and stop script start disabled, and Engine.Frame runs no Update on disabled
			// scripts, so actors stand still until enabled.
			Walker<charterscript2>(actor, 0, 5, 1).enabled = false;
			charterstop stop = actor.AddComponent<charterstop>();
			stop.stopPoint = Make(actors[k] + "Stop", null, 60 + 3 * k, 0, -35).transform;
			stop.enabled = false;
			// Ten children, each with three grandchildren named child00 to child92, give every
			// actor the same hierarchy.
			for (int c = 0; c < 10; c++) {
				GameObject child = Make("child" + c, actor, 0, 1, 0);
				for (int g = 0; g < 3; g++) Make("child" + c + g, child, 0, 0, 0);
			}
		}
		start.ene1 = ene[0]; start.ene2 = ene[1]; start.ene3 = ene[2]; start.ene4 = ene[3]; start.ene5 = ene[4]; start.ene6 = ene[5];
		start.door = ene[6]; start.police1 = ene[7]; start.police2 = ene[8]; start.prisonar1 = ene[9]; start.prisonar2 = ene[10];
		start.carPoint = ene[11]; start.StepSound = ene[12];
		follow.player = tc.Character.transform;
		follow.target2 = ene[1].transform;
		follow.target3 = ene[2].transform;
		follow.target6 = ene[5].transform;

		GameObject heli = Make("heli", null, 0, 30, -50);
		heli.AddComponent<Rigidbody>();
		bottomRaycast ray = heli.AddComponent<bottomRaycast>();
		GameObject heliPad = Box(Make("heliPad", null, 0, 0, -50), "heliPad", 6, 1, 6);
		// The stub's boxes ignore rotation, so the 45 and 135 degree turns change no hit test,
		// only the pads' reported rotation.
		heliPad.transform.rotation = Quaternion.Euler(0, 45, 0);
		Box(Make("heliPad2", null, 30, 0, -50), "heliPad2", 6, 1, 6).transform.rotation = Quaternion.Euler(0, 135, 0);
		// The building, tagged crash, stands 30 left of heliPad and heliPad2 30 right of it, all
		// at z -50, below the helicopter's height of 30.
		Box(Make("building", null, -30, 5, -50), "crash", 6, 10, 6);
		Make("radar", heli, 0, 1, 0).AddComponent<RadarSystem>().target = heliPad.transform;
		ray.Effect = Make("Effect", null, 0, -100, 0);
		ray.Effect.AddComponent<Rigidbody>();
		ray.heli = heli;
		ray.sniper = sniper;
		ray.joy1 = joy1;
		ray.joy2 = joy2;
		ray.sniperUI = sniperUI;
		ray.ene1 = ene[0]; ray.ene2 = ene[1]; ray.ene3 = ene[2]; ray.ene4 = ene[3]; ray.ene5 = ene[4]; ray.ene6 = ene[5];
	}
}
