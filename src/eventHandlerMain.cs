using UnityEngine;
using ChartboostSDK;
using UnityEngine.UI;
using UnityEngine.Advertisements;
[System.Serializable]
public class eventHandlerMain : MonoBehaviour {

public GameObject mainHolder;
public GameObject textHolder;
private Image musicBtn;
private Sprite musicOnBtn;
public Sprite musicOffBtn; 

public virtual void Awake (){
	musicBtn = GameObject.Find("btn_music").GetComponent<Image>();  //music button
	// Keep the scene's sprite as the "on" image before Awake may swap it, so the toggle can
	// restore it later.
	musicOnBtn = musicBtn.sprite; //im lazy music button sprite
	// AudioListener.pause is global and outlives scene loads, so clear it whenever the menu opens.
	AudioListener.pause = false; //audio pause
	 //disable Music 
	if(GameVars.disableMusic){
		GetComponent<AudioSource>().mute = true; 
		musicBtn.sprite = musicOffBtn;
	}else{
		GetComponent<AudioSource>().mute = false;
	}
	
}
/// <summary>
/// Ads, the interstitial and Play Games start only once consent is stored as 1. Otherwise the
/// policy text stays up until acceptPolicy runs the same steps.
/// </summary>
public virtual void Start (){
	//Privacy policy
	if(PlayerPrefs.GetInt("acceptPolicy") == 1){
		 //turn off text
		textHolder.SetActive(false);
		//Start ADS
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		//show the chart boost
        Chartboost.showInterstitial(CBLocation.MainMenu);
		//Start google
		GooglePlayGames.PlayGamesPlatform.Activate();
	}	
}

//Policy Btn
public virtual void  acceptPolicy(){
	//Save preferences 
	PlayerPrefs.SetInt("acceptPolicy",1);
	//turn off text
	textHolder.SetActive(false);
	//Start ADS
	Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	//show the chart boost
    Chartboost.showInterstitial(CBLocation.MainMenu);
	//Start google
	GooglePlayGames.PlayGamesPlatform.Activate ();
	//Authenticate user
	if(PlayerPrefs.GetInt("socialSignIn") == 0){
		// A missing key reads as 0, so the first acceptance tries sign-in. A failure stores 1 and
		// stops further tries here.
		Social.localUser.Authenticate(OnAutoFirstTime);
		}
	}

public virtual void  leanMorePolicy(){
	//Go to Privacy Policy
	Application.OpenURL("http://www.game-studio.example/privacy-policy.html");
	}

//Leader Board Btn
public virtual void  leaderBoardBtn (){
	// When not signed in, a press only signs in, and the leaderboard opens on a later press.
	if(!GameVars.isLoggedIn){ //if user is not logged in
		Social.localUser.Authenticate(OnAuthCB); //Sign in into google + Social Network
	}else{ //otherwise open leaderboards
		Social.ShowLeaderboardUI();//Google Show Leader board
	}

}

//Achievements Btn
public virtual void achievementsBtn (){
	if(!GameVars.isLoggedIn){
		Social.localUser.Authenticate(OnAuthCB);
	}else{
		Social.ShowAchievementsUI();

	}

}

// Fb btn
public virtual void social1Btn(){
	Application.OpenURL("https://www.facebook.com/ExampleStudio");
}
 // Twitter btn
public virtual void social2Btn(){
	Application.OpenURL("https://www.twitter.com/ExampleStudio");
}

	
//Level Select Btn
public virtual void startGameBtn(){
	mainHolder.animation.Play("levelSelectAnimation");
}
	
//RateBtn Btn
public virtual void rateGameBtn(){	
	Application.OpenURL("market://details?id="+"com.example.haytruck3dcity");
}
	
//music Button
public virtual void musicBtnClick(){
	if(!GameVars.disableMusic){ //turn off music
		GetComponent<AudioSource>().mute = true; 
		musicBtn.sprite = musicOffBtn;
		// Awake reads this flag on the next menu load. It is not written to PlayerPrefs.
		GameVars.disableMusic = true;
	}else{
		GetComponent<AudioSource>().mute = false; //turn on music
		musicBtn.sprite = musicOnBtn;
		GameVars.disableMusic = false;
	
	}
}
	
	
public virtual void OnAuthCB(bool result){
	if(result){
		GameVars.isLoggedIn = true;
		PlayerPrefs.SetInt("socialSignIn",0);
	}else{
		GameVars.isLoggedIn = false;
		PlayerPrefs.SetInt("socialSignIn",1);
	}
}
/// <summary>
/// Unlike OnAuthCB, a failure leaves isLoggedIn unchanged.
/// </summary>
public virtual void OnAutoFirstTime(bool result){
	if(result){
		GameVars.isLoggedIn = true;
		PlayerPrefs.SetInt("socialSignIn",0);
	}else{
		PlayerPrefs.SetInt("socialSignIn",1);
	}
}

}
