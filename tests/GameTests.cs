/*
 * Drives the game through Program, with no player: each test feeds text commands such as level,
 * wait, move, press, click, key, send and show to Program.Run. It then checks scene objects,
 * static game flags and text captured from standard error. Program.Boot runs once from the static
 * constructor, and each test loads a level before its checks. Helpers find objects by name in
 * GameObject.scene and compare positions to within 0.01.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each plays the example's scene through Program.Run, as typed commands would, and reads the objects.
public class GameTests {
	/// <summary>
	/// Runs once, before the first test touches the class.
	/// </summary>
	static GameTests () { Program.Boot(); }

	/// <summary>
	/// Each line goes to Program.Run in order, and only the last reply is returned, or null when no
	/// lines are given.
	/// </summary>
	static string Run (params string[] lines) {
		string screen = null;
		foreach (string line in lines) screen = Program.Run(line);
		return screen;
	}
	/// <summary>
	/// Gives null for a missing name, so Active, Get and Playing throw NullReferenceException
	/// there, while HelicopterCrashFailsASecondLater asserts the null itself.
	/// </summary>
	static GameObject Obj (string name) { return GameObject.scene.FirstOrDefault(g => g.name == name); }
	static bool Active (string name) { return Obj(name).activeInHierarchy; }
	static T Get<T> (string name) where T : Component { return Obj(name).GetComponent<T>(); }
	static string Playing (string name) { return Get<Animation>(name).playing; }
	static TimeController Tc { get { return Get<TimeController>("MainCamera"); } }
	static GameDialogs Dialogs { get { return Get<GameDialogs>("MainCamera"); } }
	/// <summary>
	/// Replaces standard error with a fresh writer, so a test reads only what was written after
	/// this call; the writer is not put back afterwards.
	/// </summary>
	static StringWriter Log () { StringWriter log = new StringWriter(); Console.SetError(log); return log; }
	/// <summary>
	/// The tolerance is distance, not per axis: (9.005, 5, -7) passes against (9, 5, -7).
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	[Fact]
	public void LevelLoadResetsTheSharedStateAndCachesTheAd () {
		// Every flag and counter is first set away from its level-start value, so the asserts show
		// that loading level 5 put them back.
		TimeController.enemyCounter = 5;
		TimeController.isGamePaused = TimeController.heliIsCrashed = TimeController.isCar = TimeController.sniperIsOn = true;
		TimeController.carLife = 1;
		targetpod.targetCounter = targetpod1.targetCounter = 9;
		StringWriter log = Log();
		Run("level 5");
		Assert.Equal(0, TimeController.enemyCounter);
		Assert.False(TimeController.isGamePaused || TimeController.heliIsCrashed || TimeController.isCar || TimeController.sniperIsOn);
		Assert.Equal(5, TimeController.carLife);
		Assert.Equal(1, targetpod.targetCounter);
		Assert.Equal(1, targetpod1.targetCounter);
		Assert.Equal("1999/2000", Get<TextMesh>("timeTM").text);
		Assert.Contains("interstitial cached", log.ToString());
	}

	[Fact]
	public void LevelTimeCountsDownAndTimeOverFailsOnce () {
		Run("level 3", "wait 1.5");
		Assert.Equal("9998/10000", Get<TextMesh>("timeTM").text);
		// Level 1 is expected to fail as soon as it loads, with the failed dialog up and time
		// stopped.
		Run("level 1");
		Assert.True(Active("dialogFailed"));
		Assert.Equal(0, Time.timeScale);
		// Hiding the dialog by hand and waiting a further second would show a second failure; the
		// dialog must stay hidden.
		Obj("dialogFailed").SetActive(false);
		Run("wait 1");
		Assert.False(Active("dialogFailed"));
	}

	[Fact]
	public void KillingTheLevelsTargetWinsASecondLater () {
		// Standing at (20, 0, 0) and holding Fire for 0.1 s must reach level 3's target of one
		// kill.
		Run("level 3", "move Character 20 0 0", "press Fire", "wait 0.1", "release Fire");
		Assert.Equal("1", Get<TextMesh>("eneCounter").text);
		Assert.False(Active("dialogSuccess"));
		Run("wait 1");
		Assert.True(Active("dialogSuccess"));
		Assert.Equal(0, Time.timeScale);
		Obj("dialogSuccess").SetActive(false);
		// A pause and resume with 1.1 s more play must not bring the hidden dialog back, so the
		// win is shown once.
		Run("wait 1", "click 750 440", "press Resume", "wait 1.1");
		Assert.False(Active("dialogSuccess"));
	}

	[Theory]
	[InlineData(3, 1)]
	[InlineData(5, 1)]
	[InlineData(7, 6)]
	[InlineData(9, 6)]
	[InlineData(10, 7)]
	[InlineData(11, 8)]
	[InlineData(12, 10)]
	[InlineData(6, 0)]
	[InlineData(13, 0)]
	public void KillTargetPerLevel (int level, int target) {
		Run("level " + level);
		// One kill short must not win, and 100 kills stand in for levels with target 0; level 7
		// with target 6 sets 5 first, then 6, and only the second wait shows success.
		TimeController.enemyCounter = target > 0 ? target - 1 : 100;
		Run("wait 1.1");
		Assert.False(Active("dialogSuccess"));
		// For levels 6 and 13 even 100 kills do not win, so there is no second step.
		if (target == 0) return;
		TimeController.enemyCounter = target;
		Run("wait 1.1");
		Assert.True(Active("dialogSuccess"));
	}

	[Fact]
	public void PauseButtonPausesAndResumeGoesOn () {
		StringWriter log = Log();
		// (100, 100) must miss the pause button and (750, 440) hit it; other tests reuse that
		// click to reach Resume.
		Run("level 3", "click 100 100");
		Assert.False(Active("dialogPaused"));
		Run("click 750 440");
		Assert.True(Active("dialogPaused"));
		Assert.False(Active("joyStick"));
		Assert.True(TimeController.isGamePaused);
		Assert.Equal(0, Time.timeScale);
		// Pausing is expected to log an interstitial ad shown.
		Assert.Contains("interstitial shown", log.ToString());
		Run("press Resume", "wait 1");
		Assert.False(Active("dialogPaused") || TimeController.isGamePaused);
		Assert.True(Active("joyStick"));
		Assert.Equal("9998/10000", Get<TextMesh>("timeTM").text);
	}

	[Fact]
	public void AndroidBackLoadsTheMenu () {
		Run("level 3", "key Escape");
		// Escape loads scene 2, which CarSelectLeavesTheChosenCarAlone also opens with "level 2".
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Obj("RCCCarChange"));
	}

	[Fact]
	public void WalkingAndDrivingSwapThePlayer () {
		// The car takes the character's spot raised by 0.5, so (5, 0, 7) becomes (5, 0.5, 7).
		Run("level 13", "move Character 5 0 7", "press BtnCar");
		Near(new Vector3(5, 0.5f, 7), Obj("car").transform.position);
		Assert.True(Active("car") && Active("carCam") && Active("BtnCharacter") && Get<Image>("gas").enabled);
		Assert.False(Active("Character") || Active("joyStick") || Get<Camera>("MainCamera").enabled);
		Assert.Same(Obj("car"), Dialogs.Player);
		Assert.Same(Obj("gas"), Dialogs.gas);
		// Leaving the car puts the character at the car's x and z with y 0, and the camera sits
		// (0, 5, -10) from it: car (9, 0.5, 3) gives character (9, 0, 3) and camera (9, 5, -7).
		Run("move car 9 0.5 3", "press BtnCharacter", "wait 0.02");
		Near(new Vector3(9, 0, 3), Obj("Character").transform.position);
		Assert.True(Active("Character") && Active("joyStick") && Get<Camera>("MainCamera").enabled);
		Assert.False(Active("car") || Active("carCam") || Get<Image>("gas").enabled);
		Assert.Same(Obj("Character"), Dialogs.Player);
		Assert.Same(Obj("emptyObj"), Dialogs.gas);
		Near(new Vector3(9, 5, -7), Obj("MainCamera").transform.position);
	}

	[Fact]
	public void HoldingFireKillsTheEnemyInLineOnce () {
		// Holding Fire for 0.2 s at (25, 0, 0) must kill enemy2 and count exactly one kill.
		Run("level 13", "move Character 25 0 0", "press Fire", "wait 0.2");
		Assert.Equal("dead", Obj("enemy2").tag);
		Assert.Equal("death", Playing("enemy2"));
		Assert.Equal(1, TimeController.enemyCounter);
		// Once Fire is released, stepping in line with enemy3 must leave it alive and the count at
		// 1.
		Run("release Fire", "move Character 30 0 0", "wait 0.1");
		Assert.Equal("Enemy", Obj("enemy3").tag);
		Assert.Equal(1, TimeController.enemyCounter);
	}

	[Fact]
	public void LevelStartPlaysTheCutsceneThenShowsTheMission () {
		// At 1.3 s ene1 kicks while TimeController still runs; by 7.6 s the mission dialog Md is
		// up with TimeController and the pause collider off, and pressing Md turns both back on.
		Run("level 11", "wait 1.3");
		Assert.Equal("kick", Playing("ene1"));
		Assert.True(Tc.enabled);
		Run("wait 6.3");
		Assert.True(Active("Md"));
		Assert.False(Tc.enabled || Get<BoxCollider>("Paused").enabled);
		Near(new Vector3(0, 5, -10), Obj("MainCamera").transform.position);
		Run("press Md");
		Assert.False(Active("Md"));
		Assert.True(Tc.enabled && Get<BoxCollider>("Paused").enabled);
	}

	[Theory]
	[InlineData(3, "2.8", "prisonar1", "playing run ")]
	[InlineData(4, "10.3", "car", "position (93, 0, -20)")]
	[InlineData(5, "3.1", "ene1", "playing punch2 ")]
	[InlineData(6, "8.6", "child2", "inactive")]
	[InlineData(7, "18.1", "police1", "playing idle ")]
	[InlineData(8, "15.1", "ene2", "playing punch2 ")]
	[InlineData(9, "9.6", "ene4", "playing punch ")]
	[InlineData(10, "1.3", "ene2", "playing death ")]
	[InlineData(12, "3.9", "ene3", "playing punch ")]
	public void CutscenePickedPerLevel (int level, string seconds, string actor, string seen) {
		// Each row waits to a moment inside that level's cutscene; the trailing space in "playing
		// punch " keeps it from matching "playing punch2 ".
		Run("level " + level, "wait " + seconds);
		Assert.Contains(seen, Run("show " + actor));
	}

	[Fact]
	public void EnemyAtTheCarKicksThenWalksAway () {
		StringWriter log = Log();
		// With the car at (20, 0.5, 29.5), enemy1 must kick it from within 0.6, with vibration
		// logged and the look-at script on in place of the path script.
		Run("level 13", "move car 20 0.5 29.5", "wait 0.1");
		Assert.Contains("vibrate", log.ToString());
		Assert.Equal("kick", Playing("enemy1"));
		Assert.True(Get<LookAtTarget1>("enemy1").enabled);
		Assert.False(Get<charterscript2>("enemy1").enabled);
		Assert.True(Vector3.Distance(Obj("enemy1").transform.position, Obj("car").transform.position) < 0.6f);
		// Moving the car to z -5 takes it out of reach, and the scripts swap back.
		Run("move car 20 0.5 -5", "wait 0.1");
		Assert.Equal("walk", Playing("enemy1"));
		Assert.False(Get<LookAtTarget1>("enemy1").enabled);
		Assert.True(Get<charterscript2>("enemy1").enabled);
	}

	[Theory]
	[InlineData(3, 0.006f)]
	[InlineData(10, 0.006f)]
	[InlineData(11, 0.004f)]
	[InlineData(12, 0.001f)]
	[InlineData(13, 0)]
	public void HealthBarShrinkPerLevel (int level, float shrink) {
		// One 0.04 s wait at enemy1 must shrink the bar's x by that level's amount, checked to 5
		// decimals: level 12 gives 0.999, level 13 leaves 1.
		Run("level " + level, "move car 20 0.5 29.5", "wait 0.04");
		Assert.Equal(1 - shrink, Obj("healthBar").transform.localScale.x, 5);
	}

	[Fact]
	public void HitTrafficCarStopsAndWalksAgain () {
		// traficCar2 stops on the hit; it must still stand at 2.9 s, both traffic cars must drive
		// again by 3.1 s and it must have moved by 3.3 s.
		Run("level 13", "move car -41 0.5 20", "wait 0.1");
		Vector3 stopped = Obj("traficCar2").transform.position;
		Assert.False(Get<charterscript2>("traficCar2").enabled);
		Run("wait 2.8");
		// Vector3 has no Equals override here, so all three floats are compared exactly and any
		// movement fails.
		Assert.Equal(stopped, Obj("traficCar2").transform.position);
		Run("wait 0.2");
		Assert.True(Get<charterscript2>("traficCar2").enabled && Get<charterscript2>("traficCar1").enabled);
		Run("wait 0.2");
		Assert.NotEqual(stopped, Obj("traficCar2").transform.position);
	}

	[Fact]
	public void HitPedestrianFailsTheLevel () {
		// BtnCar first, so the player is driving when the car at (-60, 1, 1) hits the walker.
		Run("level 13", "press BtnCar", "move car -60 1 1", "wait 0.1");
		Assert.Equal("You Kill The Citizen!", Get<TextMesh>("levelFailComment").text);
		Assert.Equal("death", Playing("walker"));
		Assert.False(Get<charterscript4>("walker").enabled || Get<Image>("gas").enabled || Active("carCam"));
		Assert.True(Get<Camera>("MainCamera").enabled && Get<Rigidbody>("car").isKinematic);
		// The main camera takes over at the car plus (0, 6, -10): (-60, 1, 1) gives (-60, 7, -9).
		Near(new Vector3(-60, 7, -9), Obj("MainCamera").transform.position);
		// The failed dialog must appear between 9.9 and 10.1 s after the hit.
		Run("wait 9.8");
		Assert.False(Active("dialogFailed"));
		Run("wait 0.2");
		Assert.True(Active("dialogFailed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RoboCarsTurnIntoRobots () {
		// Each roboCar must give way to its robot as the car nears; the first robot stands at
		// (-80, 0.5, 0), and the second starts as an enemy on roboPath.
		Run("level 13", "move car -80 0.5 1", "wait 0.02");
		Assert.False(Active("roboCar"));
		Assert.True(Active("robot"));
		Near(new Vector3(-80, 0.5f, 0), Obj("robot").transform.position);
		Run("move car -80 0.5 21", "wait 0.04");
		Assert.False(Active("roboCar2"));
		Assert.Equal("Enemy", Obj("robot2").tag);
		Assert.Same(Obj("roboPath"), Get<charterscript2>("robot2").pathsGiven);
		Run("move car -80 0.5 41", "wait 0.04");
		Assert.False(Active("roboCar3"));
		Assert.True(Active("robot3"));
	}

	[Fact]
	public void HelicopterCrashFailsASecondLater () {
		StringWriter log = Log();
		Run("level 13", "move heli -30 11 -50", "wait 0.04");
		// The helicopter has left the scene, so Obj gives null, and the crash effect must be
		// spinning.
		Assert.Null(Obj("heli"));
		Assert.NotEqual(Vector3.zero, Get<Rigidbody>("Effect(Clone)").angularVelocity);
		Assert.False(Active("dialogFailed"));
		Run("wait 1.1");
		Assert.True(Active("dialogFailed"));
		Assert.Equal(0, Time.timeScale);
		// The crash line must be logged exactly once, though the scene runs another 1.1 s.
		Assert.Single(log.ToString().Split('\n'), l => l == "it is called......");
	}

	[Fact]
	public void HelicopterLandingOpensTheSniperViewAndSendsEachPadsEnemies () {
		// Landing at (0, 2, -50) must open the sniper view, turn the heli to yaw 45 and send that
		// pad's enemies; landing at (30, 2, -50) turns it to 135 and sends the next pad's.
		Run("level 13", "move heli 0 2 -50", "wait 0.04");
		Assert.False(Get<RadarSystem>("radar").enabled || Active("joy1") || Active("joy2"));
		Assert.True(Active("sniperUI0") && Active("sniperUI1") && Active("sniper") && TimeController.sniperIsOn);
		Assert.Equal(45, Obj("heli").transform.eulerAngles.y, 3);
		Assert.True(Get<charterstop>("ene1").enabled && Get<charterstop>("ene3").enabled);
		Assert.Equal("run", Playing("ene2"));
		Run("wait 2", "move heli 30 2 -50", "wait 0.04");
		Assert.Equal(135, Obj("heli").transform.eulerAngles.y, 3);
		Assert.True(Get<charterstop>("ene4").enabled);
		Assert.Equal("run", Playing("ene6"));
	}

	[Fact]
	public void TimerShowsSecondsAndTakesOutPausedTime () {
		Run("level 13", "send Timer SetTimeDuration 5", "wait 2.5");
		Assert.Equal("2Seconds", Get<TextMesh>("TimerDisplay").text);
		// Of 7.5 s in all (2.5 + 1 + 0.5 + 2 + 1.5), the 3 paused seconds are taken out, leaving
		// 4.5, and both readings must be 4.
		Run("send Timer pause", "wait 1", "send Timer resume", "wait 0.5", "send Timer pause", "wait 2", "send Timer resume", "wait 1.5");
		Assert.Equal("4Seconds", Get<TextMesh>("TimerDisplay").text);
		Assert.Equal(4, Get<Timer>("Timer").GetElapsedTime());
	}

	[Fact]
	public void TimerToggleIntervalAndRanges () {
		Run("level 13");
		Timer timer = Get<Timer>("Timer");
		timer.enabled = false;
		// With a 2 s interval, Toggle must give false at 1 s, true at 2.1 s, false straight after,
		// and true again 2.1 s later.
		timer.SetTimeDuration(2);
		Run("wait 1");
		Assert.False(timer.Toggle());
		Run("wait 1.1");
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Run("wait 2.1");
		Assert.True(timer.Toggle());
		// 4.2 s have passed since SetTimeDuration when Increment(1) reads 3.2. Both Increment(10)
		// and Decrement(10) must read 0, checked to two decimals.
		timer.Increment(1);
		Assert.Equal(3.2, timer.GetElapsedSeconds(), 2);
		timer.Increment(10);
		Assert.Equal(0, timer.GetElapsedSeconds(), 2);
		Run("wait 1");
		timer.Decrement(0.5f);
		Assert.Equal(1.5, timer.GetElapsedSeconds(), 2);
		timer.Decrement(10);
		Assert.Equal(0, timer.GetElapsedSeconds(), 2);
	}

	[Fact]
	public void CarSelectLeavesTheChosenCarAlone () {
		// The screen lists each button with its rectangle as [x,y,width,height]; the click at (50,
		// 400) lies outside car3's [20,100,160,30] and must choose car2.
		Assert.Contains("button car3 [20,100,160,30]", Run("level 2", "wait 0.02"));
		Run("click 50 400", "wait 0.02");
		Assert.True(Active("car2"));
		Assert.False(Active("car1") || Active("car3"));
		Near(new Vector3(20, 1.5f, 0), Obj("MainCamera").transform.position);
		// Once a car is chosen, no buttons are listed.
		Assert.DoesNotContain("button", Run("wait 0.02"));
	}

	[Fact]
	public void UnknownLinesChangeNothing () {
		Run("level 13");
		// Each bad line gets a reply, and the loaded level must stay 13, including after asking
		// for level 22.
		Assert.StartsWith("unknown command", Run("fly away"));
		Assert.Contains("no object nothing", Run("move nothing 1 2 3"));
		Assert.Contains("no button Jump", Run("press Jump"));
		Assert.Equal("no level 22", Run("level 22"));
		Assert.Equal(13, Application.loadedLevel);
	}
}
