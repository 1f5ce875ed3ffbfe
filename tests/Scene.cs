using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh at the menu, as the example does.
public abstract class Scene
{
	protected Scene()
	{
		GameVars.isLoggedIn = GameVars.disableMusic = false;
		GameVars.timesFailed = 0;
		Program.Launch();
	}

	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	protected static void Load(string name)
	{
		Application.LoadLevel(name);
		Host.Step();
	}

	protected static controlScript Gui { get { return Find<controlScript>("gui"); } }
	protected static DriveScript Truck { get { return Find<DriveScript>("truck"); } }
	protected static eventHandlerMain Menu { get { return Find<eventHandlerMain>("menu"); } }
	protected static bool Playing(string clip) { return Find<Animation>(GameObject.Find("hudHolder") != null ? "hudHolder" : "mainHolder").IsPlaying(clip); }

	// Holds a finger on the steering wheel's rim at each angle in turn, long enough for the wheel to read it.
	protected static void Drag(float from, float to, float step)
	{
		for (float degrees = from; step > 0 ? degrees <= to : degrees >= to; degrees += step)
		{
			Vector2 p = Program.OnWheel(degrees);
			Program.Touch(p.x, p.y);
			Program.Run(0.05f);
		}
	}
}
