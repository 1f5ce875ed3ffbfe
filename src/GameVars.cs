using UnityEngine;

// State shared across scenes for the length of a run.
public class GameVars
{
	public static bool isLoggedIn;
	public static bool disableMusic;
	public static int timesFailed;
}
