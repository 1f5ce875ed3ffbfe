// The start: what the Unity player and the scene files would do. It builds the scenes in code, wires the game's scripts as
// the scene files would, and plays a short session, printing what the scripts changed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Launch resets the host and opens the menu; BuildMenu and BuildLevel wire each scene's objects as
/// the scene files would; Run, Touch and OnWheel drive frames and fingers for Main and the tests.
/// </summary>
public static class Program
{
	// Build list: 0 a splash scene that no script drives, 1 the menu, then the levels.
	public static void Launch()
	{
		// Empties objects, invokes, coroutines, PlayerPrefs and the sign-in and ad flags, so every
		// launch starts from the same blank player.
		Host.Reset();
		// Index 0 is splash, 1 is mainMenu and n + 1 is levelN, so level15 is index 16 and
		// LoadLevel(1) opens the menu.
		Application.levels = new[] { "splash", "mainMenu" }.Concat(Enumerable.Range(1, 15).Select(i => "level" + i)).ToArray();
		// Host.Step calls this as a pending scene loads. Splash matches no branch and loads empty,
		// and Substring(5) turns level12 into 12.
		Application.buildScene = name =>
		{
			if (name == "mainMenu")
				BuildMenu();
			else if (name.StartsWith("level"))
				BuildLevel(int.Parse(name.Substring(5)));
		};
		// LoadLevel only marks the scene pending; the Step after it builds the menu and runs its
		// Awake and Start.
		Application.LoadLevel(1);
		Host.Step();
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		// With a parent the offsets are local, since Transform.position composes the parent's
		// position and rotation with localPosition.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Tagged(string name, string tag)
	{
		GameObject o = Obj(name);
		o.tag = tag;
		o.AddComponent<Button>();
		o.AddComponent<Image>().sprite = new Sprite();
		return o;
	}

	static void BuildMenu()
	{
		Obj("btn_music").AddComponent<Image>().sprite = new Sprite();
		GameObject mainHolder = Obj("mainHolder");
		mainHolder.AddComponent<Animation>().clip = new AnimationClip { length = 1 };
		GameObject menu = Obj("menu");
		menu.AddComponent<AudioSource>();
		eventHandlerMain events = menu.AddComponent<eventHandlerMain>();
		events.mainHolder = mainHolder;
		events.textHolder = Obj("textHolder");
		events.musicOffBtn = new Sprite();
		menu.AddComponent<levelEventHandler>().mainHolder = mainHolder;
		for (int i = 1; i <= 15; i++)
			Tagged("level" + i, "levelButton").GetComponent<Button>().interactable = i == 1;
	}

	static void BuildLevel(int level)
	{
		foreach (string button in new[] { "btn_transmission", "btn_gas", "btn_brake", "btn_pause" })
			Tagged(button, "controlButton");
		GameObject hudHolder = Obj("hudHolder");
		hudHolder.AddComponent<Animation>().clip = new AnimationClip { length = 0.5f };

		GameObject truck = Obj("truck");
		truck.tag = "Player";
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<Collider>();
		WheelCollider[] wheels = new WheelCollider[6];
		for (int i = 0; i < 6; i++)
		{
			// Even i sits left at x -1 and odd right at x 1. i / 2 * 3 is integer maths, so the
			// pairs sit at z 3, 0 and -3: the front, back and second back wheels handed to
			// DriveScript.
			wheels[i] = Obj("wheel" + i, truck.transform, i % 2 == 0 ? -1 : 1, 0, 3 - i / 2 * 3).AddComponent<WheelCollider>();
			Obj("wheelMesh" + i, truck.transform).AddComponent<wheelBoardAlignment>().CorrespondingCollider = wheels[i];
		}
		DriveScript drive = truck.AddComponent<DriveScript>();
		drive.FrontLeftWheel = wheels[0];
		drive.FrontRightWheel = wheels[1];
		drive.BackLeftWheel = wheels[2];
		drive.BackRightWheel = wheels[3];
		drive.BackLeftWheel2 = wheels[4];
		drive.BackRightWheel2 = wheels[5];
		drive.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		drive.centerMass = Obj("centerMass", truck.transform, 0, -0.5f).transform;
		GameObject midPoint = Obj("midPoint", truck.transform);

		// The on-screen wheel sits low on the left of the HUD camera's view.
		Camera hudCamera = Obj("hudCamera", null, 0, 0, -10).AddComponent<Camera>();
		// The HUD camera at z -10, size 5, on the 800 by 480 screen spans 16.67 by 10 units, so
		// (-5, -2) lands on pixel (160, 144), the centre OnWheel uses.
		GameObject steeringWheel = Obj("steeringWheel", null, -5, -2);
		// Physics.Raycast only tests sphere colliders, so touches need this one; radius 2 spans 96
		// pixels, past the 60-pixel rim OnWheel traces.
		steeringWheel.AddComponent<SphereCollider>().radius = 2;
		drive.steeringInput = steeringWheel.AddComponent<TouchSteering>();
		drive.steeringInput.camToUse = hudCamera;

		touchInput pedals = Obj("touchInput").AddComponent<touchInput>();
		pedals.bus = drive;
		pedals.FrontLeftWheel = wheels[0];
		pedals.FrontRightWheel = wheels[1];
		pedals.gasPedal = Obj("gasTexture").AddComponent<GUITexture>();
		// GUITexture hit-tests its pixelInset: gas takes x 700 to 780 and y 20 to 140, brake x 600
		// to 680 on the same band, and transmission x 700 to 780, y 300 to 380.
		pedals.gasPedal.pixelInset = new Rect(700, 20, 80, 120);
		pedals.brakePedal = Obj("brakeTexture").AddComponent<GUITexture>();
		pedals.brakePedal.pixelInset = new Rect(600, 20, 80, 120);
		pedals.transmissionControl = Obj("transmissionTexture").AddComponent<GUITexture>();
		pedals.transmissionControl.pixelInset = new Rect(700, 300, 80, 80);
		// Forward and the shown texture start as one instance, so a reference check tells which
		// texture is showing.
		pedals.transmissionForward = pedals.transmissionControl.texture = new Texture2D();
		pedals.transmissionReverse = new Texture2D();

		Camera mainCamera = Obj("mainCamera").AddComponent<Camera>();
		mainCamera.gameObject.AddComponent<cameraRotation>().target = midPoint.transform;
		Camera headCamera = Obj("headCamera").AddComponent<Camera>();
		headCamera.gameObject.AddComponent<cameraRotation>().target = truck.transform;
		// GameObject.Find skips inactive objects, so headCamera and both mirror objects cannot be
		// found until they are switched on.
		headCamera.gameObject.SetActive(false);
		GameObject mirrors = Obj("mirrors"), mirrorsT = Obj("mirrorsT");
		mirrors.SetActive(false);
		mirrorsT.SetActive(false);

		GameObject trailer = Obj("trailer", null, 0, 0, -12);
		trailer.tag = "Trailer";
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Collider>();
		trailer.AddComponent<NJGMapItem>();
		trailer.AddComponent<setMass>().centerOfMass = Obj("trailerCenterMass", trailer.transform, 0, -0.5f).transform;
		foreach (string side in new[] { "Fl", "Fr" })
			Obj(side, trailer.transform).AddComponent<trailerWheelAlignment>().CorrespondingCollider = Obj(side + "Collider", trailer.transform).AddComponent<WheelCollider>();

		attachTrailer coupling = truck.AddComponent<attachTrailer>();
		truck.AddComponent<AudioSource>().clip = new AudioClip();
		coupling.trailerModel = trailer.transform;
		coupling.support = Obj("support", trailer.transform);
		coupling.truckPlaceM = Obj("truckPlaceMarker");
		coupling.attachPointTrailer = Obj("attachPoint", trailer.transform, 0, 0, 6);
		coupling.midPoint = midPoint;
		coupling.mainCam = mainCamera.gameObject;

		Parkingspace parking = Obj("parkingSpace", null, 0, 0, 40).AddComponent<Parkingspace>();
		parking.gameObject.AddComponent<Collider>();
		parking.nextLevelName = level < 15 ? "level" + (level + 1) : "mainMenu";

		controlScript gui = Obj("gui").AddComponent<controlScript>();
		gui.vehicle = drive;
		gui.FrontLeftWheel = wheels[0];
		gui.FrontRightWheel = wheels[1];
		gui.hudHolder = hudHolder;
		gui.reverseControl = new Sprite();
		gui.timeText = Obj("timeText").AddComponent<Text>();
		gui.mainCamera = mainCamera;
		gui.headCamera = headCamera;
		gui.mirrors = mirrors.transform;
		gui.mirrorsT = mirrorsT.transform;
		gui.parkingScript = parking;
		// Assignment runs right to left, so one controlScript is shared by DriveScript, the
		// parking space and the hitSomething added here.
		drive.ingame = parking.guiController = truck.AddComponent<hitSomething>().guiController = gui;
	}

	public static void Run(float seconds)
	{
		// Each frame is 1/60 s, about seconds × 60 frames as the floats add up. Game time grows by
		// timeScale per frame, so at 0 it stands still while frames run.
		for (float t = 0; t < seconds; t += 1f / 60)
			Host.Step();
	}

	// A touch on the screen; with no phase given, the screen is let go.
	public static void Touch(float x = -1, float y = -1, TouchPhase phase = TouchPhase.Moved)
	{
		Input.touches = x < 0 ? new Touch[0] : new[] { new Touch { position = new Vector2(x, y), phase = phase } };
	}

	// The screen point on the steering wheel's rim, degrees clockwise from its top.
	public static Vector2 OnWheel(float degrees)
	{
		double radians = degrees * Math.PI / 180;
		// Screen y grows upward, so 0 degrees gives (160, 204) at the top and 90 gives (220, 144).
		// 60 pixels is 1.25 world units, inside the radius-2 collider.
		return new Vector2(160 + 60 * (float)Math.Sin(radians), 144 + 60 * (float)Math.Cos(radians));
	}

	public static void Main()
	{
		Launch();
		GameObject menu = GameObject.Find("menu");
		menu.GetComponent<eventHandlerMain>().acceptPolicy();
		Console.WriteLine("Policy accepted: " + PlayerPrefs.GetInt("acceptPolicy") + ", signed in: " + GameVars.isLoggedIn);
		menu.GetComponent<eventHandlerMain>().startGameBtn();
		menu.GetComponent<levelEventHandler>().loadLevel(1);
		Run(1.1f);
		Console.WriteLine("Loaded " + Application.loadedLevelName + " behind the loading slide");

		GameObject.Find("gui").GetComponent<controlScript>().gasPedalDown();
		DriveScript truck = GameObject.Find("truck").GetComponent<DriveScript>();
		// WheelCollider.rpm is a plain field here, so the session sets the wheel speed itself
		// before stepping.
		truck.FrontLeftWheel.rpm = truck.FrontRightWheel.rpm = 800;
		Run(0.5f);
		Console.WriteLine("Gas: gear " + truck.CurrentGear + ", engine " + truck.EngineRPM + " rpm, torque " + truck.FrontLeftWheel.motorTorque);

		// Ten moves from 20 to 110 degrees, each held about three frames, turn the wheel 90
		// degrees clockwise without lifting.
		for (int degrees = 20; degrees <= 110; degrees += 10)
		{
			Vector2 p = OnWheel(degrees);
			Touch(p.x, p.y);
			Run(0.05f);
		}
		Console.WriteLine("Wheel dragged by 90 degrees: turn " + truck.steeringInput.normalizedTurn + ", steer angle " + truck.FrontLeftWheel.steerAngle);
		Touch();

		truck.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("trailer").GetComponent<Collider>());
		Console.WriteLine("Trailer coupled: " + truck.GetComponent<attachTrailer>().isAttached);
		Run(3);
		// Parkingspace acts only on a collider tagged Player, which the truck was given in
		// BuildLevel, and then calls fireDone.
		GameObject.Find("parkingSpace").SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
		Run(1);
		Console.WriteLine("Parked: " + GameObject.Find("timeText").GetComponent<Text>().text + ", level2 unlocked: " + PlayerPrefs.GetInt("level2"));
	}
}
