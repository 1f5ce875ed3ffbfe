/*
 * Loads level1 and steps 0.2 seconds before each test, since xUnit builds a new instance per test,
 * then checks the level's scripts through the host: torque and gears, wheel-drag steering, HUD and
 * touch pedals, trailer coupling, crashes, parking, pause, scene changes, video skips, cameras and
 * the intro message. Tests act by calling button handlers, setting Input.touches or sending the
 * OnTriggerEnter and OnCollisionEnter messages physics would send. They then step with Host.Step
 * or Program.Run and read component fields, Time, PlayerPrefs and the host log.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Scene
{
	public LevelTests()
	{
		Load("level1");
		Program.Run(0.2f);
	}

	/// <summary>
	/// q and -q are one rotation, so this checks that the relative rotation's w is near ±1. Above
	/// 0.9999 means the two differ by under about 1.6 degrees.
	/// </summary>
	static void Same(Quaternion expected, Quaternion actual) { Assert.True(Math.Abs((Quaternion.Inverse(expected) * actual).w) > 0.9999f); }

	/// <summary>
	/// The touch is set and one frame runs, so the scripts see it in a single Update.
	/// </summary>
	static void Tap(float x, float y, TouchPhase phase)
	{
		Program.Touch(x, y, phase);
		Host.Step();
	}

	[Fact]
	public void DriveShiftsGearsAndAppliesTorqueAndDrag()
	{
		DriveScript drive = Truck;
		drive.gasInput = 1;
		drive.FrontLeftWheel.rpm = drive.FrontRightWheel.rpm = 800;
		drive.rigidbody.velocity = new Vector3(0, 0, 20);
		Host.Step();
		Assert.Equal(1, drive.CurrentGear);
		// 600 divided by GearRatio[1] = 2.71 from BuildLevel is about 221.4.
		Assert.Equal(600 / 2.71f, drive.FrontRightWheel.motorTorque, 3);
		Assert.Equal(0.5f, drive.rigidbody.drag, 3);
		drive.gasInput = -1;
		drive.FrontLeftWheel.rpm = drive.FrontRightWheel.rpm = 300;
		Host.Step();
		Assert.Equal(0, drive.CurrentGear);
		// Reverse uses gear 0: -600 / 4.31, about -139.2.
		Assert.Equal(-600 / 4.31f, drive.FrontLeftWheel.motorTorque, 3);
		// (0, -0.5, 0) is the local offset BuildLevel gave trailerCenterMass.
		Assert.Equal(new Vector3(0, -0.5f, 0), Find<Rigidbody>("trailer").centerOfMass);
	}

	[Fact]
	public void WheelDragSteersTheFrontWheels()
	{
		Drag(10, 100, 10);
		Assert.Equal(0.25f, Truck.steeringInput.normalizedTurn, 3);
		// 11.25 is 45 times the 0.25 turn.
		Assert.Equal(11.25f, Truck.FrontRightWheel.steerAngle, 3);
	}

	[Fact]
	public void WheelTurnsAlikeBothWaysAcrossItsTop()
	{
		Drag(330, 390, 10);
		float right = Truck.steeringInput.normalizedTurn;
		Program.Touch();
		// As the clamp test shows, 2.5 seconds after release bring the turn back to 0 before the
		// opposite drag.
		Program.Run(2.5f);
		Drag(30, -30, -10);
		Assert.Equal(60f / 360, right, 3);
		Assert.Equal(-right, Truck.steeringInput.normalizedTurn, 3);
	}

	[Fact]
	public void WheelClampsAtMaxRotationAndSpringsBackWithGrip()
	{
		Drag(10, 400, 30);
		Assert.Equal(1, Truck.steeringInput.normalizedTurn, 3);
		Assert.Equal(1, Truck.BackRightWheel2.sidewaysFriction.stiffness);
		Program.Touch();
		Program.Run(2.5f);
		Assert.Equal(0, Truck.steeringInput.normalizedTurn);
		Assert.Equal(20, Truck.BackRightWheel2.sidewaysFriction.stiffness);
	}

	[Fact]
	public void HudPedalsAndGearToggle()
	{
		Gui.transmissionControlClick();
		Gui.gasPedalDown();
		Assert.Equal(-1, Truck.gasInput);
		Assert.Same(Gui.reverseControl, Find<Image>("btn_transmission").sprite);
		Gui.transmissionControlClick();
		Gui.gasPedalDown();
		Assert.Equal(1, Truck.gasInput);
		Assert.NotSame(Gui.reverseControl, Find<Image>("btn_transmission").sprite);
		Gui.gasPedalUp();
		Assert.Equal(0, Truck.gasInput);
		Gui.brakePedalDown();
		Assert.Equal(40, Truck.FrontLeftWheel.brakeTorque);
		Gui.brakePedalUp();
		Assert.Equal(0, Truck.FrontRightWheel.brakeTorque);
	}

	[Fact]
	public void TouchTexturePedalsCoastAndBrake()
	{
		touchInput pedals = Find<touchInput>("touchInput");
		// (740, 340) is in the transmission inset, (740, 80) in the gas inset and (640, 80) in the
		// brake inset set up in BuildLevel.
		Tap(740, 340, TouchPhase.Began);
		Assert.Same(pedals.transmissionReverse, pedals.transmissionControl.texture);
		Tap(740, 80, TouchPhase.Began);
		Assert.Equal(-1, Truck.gasInput);
		Tap(740, 80, TouchPhase.Ended);
		Assert.Equal(0, Truck.gasInput);
		Assert.Equal(2, Truck.FrontLeftWheel.brakeTorque);
		Tap(640, 80, TouchPhase.Began);
		Assert.Equal(40, Truck.FrontRightWheel.brakeTorque);
		Tap(640, 80, TouchPhase.Ended);
		Assert.Equal(0, Truck.FrontLeftWheel.brakeTorque);
		Tap(740, 80, TouchPhase.Began);
		// The touch ends outside every inset, yet gas is still expected to drop to 0.
		Tap(400, 240, TouchPhase.Ended);
		Assert.Equal(0, Truck.gasInput);
	}

	[Fact]
	public void WheelMeshesFollowTheirColliders()
	{
		Drag(10, 100, 10);
		Find<WheelCollider>("FlCollider").rpm = Find<WheelCollider>("FrCollider").rpm = 100;
		Host.Step();
		Host.Step();
		Same(Quaternion.Euler(0, 11.25f, 0), GameObject.Find("wheelMesh0").transform.rotation);
		Same(Quaternion.Euler(10, 0, 0), GameObject.Find("Fl").transform.rotation);
		Same(Quaternion.Euler(10, 0, 180), GameObject.Find("Fr").transform.rotation);
	}

	[Fact]
	public void TrailerCouplesOnce()
	{
		GameObject trailer = GameObject.Find("trailer");
		Truck.gameObject.SendMessage("OnTriggerEnter", trailer.GetComponent<Collider>());
		Host.Step();
		Assert.Same(trailer.GetComponent<Rigidbody>(), Truck.GetComponent<CharacterJoint>().connectedBody);
		Assert.Null(trailer.GetComponent<NJGMapItem>());
		Assert.Null(GameObject.Find("truckPlaceMarker"));
		Assert.Null(GameObject.Find("support"));
		// 15 lies inside cameraRotation's 5 to 20 clamp, so a distance set to 15 survives
		// LateUpdate; the default is 10.
		Assert.Equal(15, (GameObject.Find("mainCamera").transform.position - GameObject.Find("midPoint").transform.position).magnitude, 3);
		Program.Run(1.1f);
		Assert.Null(Truck.GetComponent<AudioSource>());
	}

	[Fact]
	public void CrashFailsTheLevelAndEveryThirdFailureShowsAnAd()
	{
		// A collision with an object tagged noHit is expected not to fail the level; the support
		// keeps the Untagged default.
		GameObject.Find("trailer").tag = "noHit";
		Truck.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("trailer") });
		Assert.False(Playing("failedUpAnimation"));
		for (int failure = 1; failure <= 3; failure++)
		{
			Truck.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("support") });
			Assert.True(Playing("failedUpAnimation"));
			Assert.False(Find<Button>("btn_gas").interactable);
			// 0.6 seconds outlasts the 0.5-second hudHolder clip set in BuildLevel.
			Program.Run(0.6f);
			Assert.Equal(0, Time.timeScale);
			// Advertisement.Show here reports Failed whenever Initialize has not run since the
			// host's Reset.
			Assert.Equal(failure == 3, Host.log.Contains("video default Failed"));
			Gui.restartBtn();
			Host.Step();
		}
	}

	[Fact]
	public void ParkingFinishesTheLevelKeepingTheBestTime()
	{
		Gui.mainBtn();
		Host.Step();
		// Social logs scores and achievements only while signed in, and sign-in succeeds only
		// after PlayGamesPlatform.Activate.
		Menu.acceptPolicy();
		// Each pair is a drive time and the best time then shown: 5.5 seconds keeps the earlier 3,
		// and 2.5 lowers it to 2.
		foreach ((float seconds, int best) in new[] { (3.5f, 3), (5.5f, 3), (2.5f, 2) })
		{
			Load("level1");
			Program.Run(seconds);
			GameObject.Find("parkingSpace").SendMessage("OnTriggerEnter", Truck.GetComponent<Collider>());
			Program.Run(0.6f);
			Assert.Equal("Time: " + best + " sec", Find<Text>("timeText").text);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Assert.Contains("score 2 on YOUR_LEADERBOARD_ID_LEVEL1", Host.log);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_LEVEL1 100", Host.log);
		Assert.Contains("interstitial shown", Host.log);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeGivesItBack()
	{
		Gui.pauseBtn();
		Host.Step();
		Gui.pauseResumeBtn();
		Program.Run(0.6f);
		Assert.Equal(1, Time.timeScale);
		Gui.pauseBtn();
		// Program.Run still steps frames while timeScale is 0; only game time stops.
		Program.Run(0.6f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Find<Button>("btn_pause").interactable);
		Gui.pauseResumeBtn();
		Host.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.True(Find<Button>("btn_gas").interactable);
	}

	[Fact]
	public void RestartMainMenuAndNextLevel()
	{
		GameObject before = GameObject.Find("truck");
		Gui.restartBtn();
		// Each scene change waits for the next Host.Step, so every button press is followed by
		// one.
		Host.Step();
		Assert.NotSame(before, GameObject.Find("truck"));
		Assert.Equal("level1", Application.loadedLevelName);
		Gui.nextBtn();
		Host.Step();
		Assert.Equal("level2", Application.loadedLevelName);
		Gui.mainBtn();
		Host.Step();
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void WatchedVideoSkipsTheLevelAndAFailedOneDoesNot()
	{
		Gui.skipBtn();
		Host.Step();
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("level2"));
		Gui.mainBtn();
		Host.Step();
		Menu.acceptPolicy();
		Load("level1");
		Gui.skipBtn();
		Host.Step();
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
	}

	[Fact]
	public void HeadCameraShowsTheMirrors()
	{
		Gui.cameraBtn();
		// Find returns null for inactive or destroyed objects, so these checks read which camera
		// and mirrors are switched on.
		Assert.Null(GameObject.Find("mainCamera"));
		Assert.NotNull(GameObject.Find("headCamera"));
		Assert.NotNull(GameObject.Find("mirrors"));
		Assert.NotNull(GameObject.Find("mirrorsT"));
		Gui.cameraBtn();
		Assert.NotNull(GameObject.Find("mainCamera"));
		Assert.Null(GameObject.Find("headCamera"));
		Assert.Null(GameObject.Find("mirrors"));
	}

	[Fact]
	public void IntroMessageShowsOnLevelOneAndCloses()
	{
		Assert.True(Playing("textDown"));
		Gui.closeMessage();
		Assert.True(Playing("textUp"));
		Load("level2");
		Assert.False(Playing("textDown"));
	}

	[Fact]
	public void CameraOrbitsAndZoomsWithinItsLimits()
	{
		Transform camera = GameObject.Find("mainCamera").transform, target = GameObject.Find("midPoint").transform;
		// 450 pixels × 0.2 turns angleX to 90, which swings the (0, 0, -10) offset to (-10, 0, 0).
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(450, 0) } };
		Host.Step();
		Assert.Equal(-10, (camera.position - target.position).x, 3);
		// The fingers were 400 apart a frame ago and are 800 apart now, so distance falls by 20 to
		// -10 and clamps to the minimum of 5.
		Input.touches = new[] { new Touch(), new Touch { position = new Vector2(800, 0), deltaPosition = new Vector2(400, 0) } };
		Host.Step();
		Assert.Equal(5, (camera.position - target.position).magnitude, 3);
	}
}
