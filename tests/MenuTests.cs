/*
 * Tests the main menu by calling its handler's button methods and checking scene objects,
 * PlayerPrefs, GameVars and Host.log. Scene's constructor relaunches the game for each test, and
 * Load reloads a level so saved prefs are read again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void PrivacyConsentStartsAdsAndPlayGames()
	{
		Assert.NotNull(GameObject.Find("textHolder"));
		// The ad call must wait until the policy is accepted.
		Assert.DoesNotContain("chartboost MainMenu", Host.log);
		Menu.acceptPolicy();
		Assert.Null(GameObject.Find("textHolder"));
		Assert.Contains("chartboost MainMenu", Host.log);
		Assert.True(GameVars.isLoggedIn);
		Load("mainMenu");
		// The reloaded menu shows no policy text, so acceptance persists.
		Assert.Null(GameObject.Find("textHolder"));
	}

	[Fact]
	public void SignInThenLeaderboardAndAchievements()
	{
		// Without an accepted policy, the button only saves a pending sign-in flag.
		Menu.leaderBoardBtn();
		Assert.False(GameVars.isLoggedIn);
		Assert.Equal(1, PlayerPrefs.GetInt("socialSignIn"));
		PlayerPrefs.SetInt("acceptPolicy", 1);
		// Reloading with the policy accepted lets the pending sign-in finish.
		Load("mainMenu");
		Menu.leaderBoardBtn();
		Assert.True(GameVars.isLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("socialSignIn"));
		// A press that signs in does not also show the leaderboard.
		Assert.DoesNotContain("leaderboard shown", Host.log);
		Menu.leaderBoardBtn();
		Menu.achievementsBtn();
		// Skip keeps only the last two log lines.
		Assert.Equal(new[] { "leaderboard shown", "achievements shown" }, Host.log.Skip(Host.log.Count - 2));
	}

	[Fact]
	public void FailedSignInLogsOutOnlyThroughTheButtons()
	{
		GameVars.isLoggedIn = true;
		// A failed automatic sign-in keeps the login state but saves the pending flag.
		Menu.OnAutoFirstTime(false);
		Assert.True(GameVars.isLoggedIn);
		Assert.Equal(1, PlayerPrefs.GetInt("socialSignIn"));
		Menu.OnAuthCB(false);
		Assert.False(GameVars.isLoggedIn);
	}

	[Fact]
	public void MusicTurnsOffAndOn()
	{
		Menu.musicBtnClick();
		Assert.True(Find<AudioSource>("menu").mute);
		Assert.Same(Menu.musicOffBtn, Find<Image>("btn_music").sprite);
		// Mute survives a reload.
		Load("mainMenu");
		Assert.True(Find<AudioSource>("menu").mute);
		Menu.musicBtnClick();
		Assert.False(Find<AudioSource>("menu").mute);
		Assert.NotSame(Menu.musicOffBtn, Find<Image>("btn_music").sprite);
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		Menu.leanMorePolicy();
		Menu.social1Btn();
		Menu.social2Btn();
		Menu.rateGameBtn();
		// Each link button logs one open line, and the rate button's store link comes last.
		Assert.Equal(4, Host.log.Count(line => line.StartsWith("open ")));
		Assert.Equal("open market://details?id=com.example.haytruck3dcity", Host.log.Last());
	}

	[Fact]
	public void LevelSelectUnlocksSavedLevelsAndLoadsBehindTheSlide()
	{
		PlayerPrefs.SetInt("level3", 1);
		Load("mainMenu");
		Assert.True(Find<Button>("level3").interactable);
		Assert.Equal("level3_unlocked", Find<Image>("level3").sprite.name);
		Assert.True(Find<Button>("level1").interactable);
		Assert.False(Find<Button>("level2").interactable);
		Menu.startGameBtn();
		Assert.True(Playing("levelSelectAnimation"));
		Find<levelEventHandler>("menu").levelSelectBackBtn();
		Assert.True(Playing("levelSelectAnimationBack"));
		Find<levelEventHandler>("menu").loadLevel(3);
		Assert.True(Playing("loadingScreenUpAnimation"));
		// The menu is still loaded at 0.9 seconds and level3 is loaded by 1.1 seconds, so the new
		// level appears only once the loading slide has run.
		Program.Run(0.9f);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Program.Run(0.2f);
		Assert.Equal("level3", Application.loadedLevelName);
	}
}
