/*
 * Links the touch buttons to the vehicle and runs the level's pause, finish and fail flow. Pedal
 * and transmission buttons write into DriveScript and the front wheels. Pause, finish and fail
 * each play a HUD animation, disable the control buttons and start waitTime, which waits for the
 * animation, toggles Time.timeScale and may show an ad. Finishing stores the unlock flag and best
 * time in PlayerPrefs, and reports them to the leaderboard and achievements when signed in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using UnityEngine.Advertisements;
using Prime31;

[System.Serializable]
public class controlScript : MonoBehaviour
{
	
	public DriveScript vehicle;
	private bool reverse;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public GameObject hudHolder;
	private bool isPause;
	private Image transmissionControl;
	private Sprite forwardControl;
	public Sprite reverseControl;
	public Text timeText;
	public Camera mainCamera;
	public Camera headCamera;
	public Transform mirrors;
	public Transform mirrorsT;
	private GameObject[] controlBtns;
	public Parkingspace parkingScript;
	private bool oneTimeDisplay;
	private string leaderBoardID;
	private int allTimes;

	public virtual void Start()
	{
		if(!AdMobAndroid.isInterstitialReady())
			AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		// The pause, finish and fail panels leave time frozen and audio paused, and both outlast a
		// scene load, so they are reset here.
		Time.timeScale = 1;
		AudioListener.pause = false;
		transmissionControl = GameObject.Find("btn_transmission").GetComponent<Image>();
		forwardControl = transmissionControl.sprite;
		controlBtns = GameObject.FindGameObjectsWithTag("controlButton");
		if(GameVars.isLoggedIn == true)
		{
			// The leaderboard id is the text of the level element whose id attribute equals the
			// scene name; if several match, the last one read wins.
			TextAsset mytxtData = (TextAsset)Resources.Load("levelData");
			if (mytxtData != null)
			{
				XmlTextReader reader = new XmlTextReader(new StringReader(mytxtData.text));
				while (reader.Read()) 
				{
					if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "level") && (reader.GetAttribute("id") == Application.loadedLevelName)) 
					{
						leaderBoardID = reader.ReadElementString();
					}
				}
			}
		}
		if(Application.loadedLevelName == "level1")
			hudHolder.animation.Play("textDown");
		else if(Application.loadedLevelName == "level15")
			hudHolder.animation.Play("textDown");
	}

	public virtual void transmissionControlClick()
	{
		// This only changes the sign used by the next gasPedalDown; a pedal already held keeps its
		// direction.
		if(reverse==false)
		{
			reverse = true;
			transmissionControl.sprite = reverseControl;
		}
		else
		{
			reverse = false;
			transmissionControl.sprite = forwardControl;
		}
	}
	public virtual void gasPedalDown()
	{
		if(reverse==true)
			vehicle.gasInput = -1;
		else
			vehicle.gasInput = 1;
	}

	public virtual void gasPedalUp()
	{
		vehicle.gasInput = 0;
	}

	public virtual void brakePedalDown()
	{
		// Braking acts on the front wheels only, and releasing sets their torque back to zero.
		FrontLeftWheel.brakeTorque =  40;
		FrontRightWheel.brakeTorque =  40;
	}

	public virtual void brakePedalUp()
	{
		FrontLeftWheel.brakeTorque =  0;
		FrontRightWheel.brakeTorque =  0;
	}

	public virtual void pauseBtn()
	{
		AudioListener.pause = true;
		foreach(GameObject cButton in controlBtns)
			cButton.GetComponent<Button>().interactable = false;
		hudHolder.animation.Play("pauseUpAnimation");
		StartCoroutine(waitTime(hudHolder.animation.clip.length, false, false));
	}

	public virtual void pauseResumeBtn()
	{
		// Undoes pauseBtn. If time is already frozen, waitTime with no delay flips timeScale back
		// to 1.
		AudioListener.pause = false;
		// A pause still waiting for its panel is called off, as time has not been frozen yet.
		if(isPause == true)
		{
			// This ends every coroutine started by this component, here the waiting waitTime.
			StopAllCoroutines();
			isPause = false;
		}
		else
			StartCoroutine(waitTime(0, false, false));
		hudHolder.animation.Play("pauseDownAnimation");
		foreach(GameObject cButton in controlBtns)
			cButton.GetComponent<Button>().interactable = true;
	}

	public virtual void closeMessage()
	{
		hudHolder.animation.Play("textUp");
	}

	public virtual void restartBtn()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void mainBtn()
	{
		Application.LoadLevel(1);
	}

	public virtual void fireDone()
	{
		Destroy(mainCamera.GetComponent<cameraRotation>());
		Destroy(headCamera.GetComponent<cameraRotation>());
		hudHolder.animation.Play("doneUpAnimation");
		StartCoroutine(waitTime(hudHolder.animation.clip.length, false, true));
		AudioListener.pause = true;
		foreach(GameObject cButton in controlBtns)
			cButton.GetComponent<Button>().interactable = false;
		// The next level is unlocked by storing 1 under its scene name.
		PlayerPrefs.SetInt(parkingScript.nextLevelName, 1);
		var currentTime = (int)Time.timeSinceLevelLoad;
		// A stored 0 means no record yet, and otherwise the lower time is kept. For example,
		// stored 0 with 42 s saves 42; a later 37 replaces it, while 50 does not.
		if(PlayerPrefs.GetInt(Application.loadedLevelName + "_time", 0) == 0)
			PlayerPrefs.SetInt(Application.loadedLevelName + "_time", currentTime);
		if(PlayerPrefs.GetInt(Application.loadedLevelName + "_time", 0) > currentTime)
			PlayerPrefs.SetInt(Application.loadedLevelName + "_time", currentTime);
		timeText.text = "Time: " + PlayerPrefs.GetInt(Application.loadedLevelName + "_time") + " sec";
		if(GameVars.isLoggedIn == true)
		{
			// The stored best time, not this run's time, is what goes to the leaderboard.
			Social.ReportScore(PlayerPrefs.GetInt(Application.loadedLevelName + "_time"), leaderBoardID, OnSubmitScore);
			if(Application.loadedLevelName == "level1")
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL1", 100.0f, OnSubmitAchievement);
			else if(Application.loadedLevelName == "level3")
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL3", 100.0f, OnSubmitAchievement);
			else if(Application.loadedLevelName == "level5")
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL5", 100.0f, OnSubmitAchievement);
			else if(Application.loadedLevelName == "level10")
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL10", 100.0f, OnSubmitAchievement);
			else if(Application.loadedLevelName == "level15")
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL15", 100.0f, OnSubmitAchievement);
		}
	}

	public virtual void nextBtn()
	{
		Application.LoadLevel(parkingScript.nextLevelName);
	}

	/// <summary>
	/// Follows the same panel flow as fireDone, but flags a failure for waitTime and records
	/// nothing.
	/// </summary>
	public virtual void fireFailed()
	{
		Destroy(mainCamera.GetComponent<cameraRotation>());
		Destroy(headCamera.GetComponent<cameraRotation>());
		hudHolder.animation.Play("failedUpAnimation");
		StartCoroutine(waitTime(hudHolder.animation.clip.length, true, false));
		AudioListener.pause = true;
		foreach(GameObject cButton in controlBtns)
			cButton.GetComponent<Button>().interactable = false;
	}

	public virtual void cameraBtn()
	{
		if(mainCamera.gameObject.activeSelf == true)
		{
			mainCamera.gameObject.SetActive(false);
			headCamera.gameObject.SetActive(true);
			mirrors.gameObject.SetActive(true);
			mirrorsT.gameObject.SetActive(true);
		}
		else
		{
			mirrors.gameObject.SetActive(false);
			mirrorsT.gameObject.SetActive(false);
			headCamera.gameObject.SetActive(false);
			mainCamera.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// isPause lets only one waitTime run at a time, so a second call while one waits does nothing;
	/// pauseResumeBtn clears the flag when it cancels one.
	/// </summary>
	IEnumerator waitTime(float time, bool failed, bool finished)
	{
		if(isPause==false)
		{
			isPause = true;
			yield return new WaitForSeconds(time);
			// Toggling rather than setting lets the same coroutine freeze time after a panel opens
			// and unfreeze it on resume.
			if(Time.timeScale == 0)
				Time.timeScale = 1;
			else
				Time.timeScale = 0;
			if(failed == true && oneTimeDisplay == false)
			{
				// An ad shows on every third failure: the count goes from 0 to 1, then 1 to 2, and
				// at 2 the ad plays and the count returns to 0.
				if(GameVars.timesFailed > 1)
				{
					Advertisement.Show();
					GameVars.timesFailed = 0;
				}
				else
					GameVars.timesFailed = GameVars.timesFailed + 1;
				// This limits the fail or finish ad to one per loaded instance of this component.
				oneTimeDisplay = true;
			}
			else if(finished == true && oneTimeDisplay == false)
			{
				AdMobAndroid.displayInterstitial();
				oneTimeDisplay = true;
			}
			isPause = false;
		}
	}

	public virtual void skipBtn()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = handleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}

	private void handleShowResult(ShowResult result)
	{
		// Only a fully watched video unlocks and loads the next level; a skipped or failed one
		// leaves the player where they are.
		if (result == ShowResult.Finished)
		{
			PlayerPrefs.SetInt(parkingScript.nextLevelName, 1);
			Application.LoadLevel(parkingScript.nextLevelName);
		}
	}

	public virtual void OnSubmitScore(bool result)
	{
	}

	public virtual void OnSubmitAchievement(bool result)
	{
	}
}
