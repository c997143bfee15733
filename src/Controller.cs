/*
 * Runs one play session: Start resets the shared GameManager values and caches scene objects, and
 * Update ends the round once, as a loss when player health reaches zero or as a win when enemies
 * hit reach LevelThreshold, while refreshing the kill counter text. Pausing and both endings go
 * through showDialog, which picks the texts and buttons for gameStatus and starts
 * showDialogafterwait to slide the dialog in. When that slide completes, stopEnvironment sets the
 * time scale to zero, and resumeBtn undoes a pause. Most input handlers do nothing while
 * isGamePaused is true, and levels load by scene index, with win progress kept in the
 * "trackcounter" preference.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour 
{
	/// <summary>
	/// Turned on for a game over, and for a win only when the level counter reaches 11.
	/// </summary>
	public GameObject DialogCam;	
	public bool isAccelEnabled;
	public bool isBreakEnabled;
	public bool isDriveEnabled;
	private bool isFuelReserve;
	public GameObject SupportDialog;
	public GameObject RateUsBtn;
	public GameObject MoreFunBtn;
	public GameObject SupportUsBtn;
	    
	/// <summary>
	/// Needs at least two entries with a Camera component; SetCurrentCamera switches between entry
	/// 0 and entry 1 by the parity of GameManager.currentCamera.
	/// </summary>
	public GameObject[] cameraArray;
	public GameObject dashBoard;
	private GameObject dialogBox;
	private GameObject gameOverText;
	private GameObject winText;
	private GameObject pauseText;
	private GameObject nextLevelBtn;
	private GameObject resumeBtnObj;
	private GameObject gameStop;
	public GameObject frontWheel;
	public GameObject rareWheel;
	private GameObject helpDialog1;
	private GameObject helpScreen;
	private GameObject level;	
	/// <summary>
	/// Level time at which counting last started: set in Start, and set again in loadBoxes when the
	/// third box is collected.
	/// </summary>
	private float initialTime;
	private float timerTime;
	private float lapTime;
	private float seconds;
	private float fraction;
	/// <summary>
	/// Holds "gameover", "win" or "pause" once one of those has happened, and null before;
	/// showDialog, replayBtn and stopEnvironment branch on it.
	/// </summary>
	private string gameStatus;
	/// <summary>
	/// Cleared by whichever ending fires first, so gameOver and gameWin never both run in one
	/// session.
	/// </summary>
	private bool IsFirstTime;
	
	// Use this for initialization
	void Start () 
	{
		// Start resets the shared GameManager values that Update, the handlers and the enemies
		// read, so a reloaded scene begins with 50 health, no kills, no pause and no game over.
		IsFirstTime = true;
		GameManager.Instance.NumOfEnemiesHit = 0;
		GameManager.Instance.PlayerHealth = 50;
		Time.timeScale = 1;
		isAccelEnabled = false;
		isBreakEnabled = false;
		isDriveEnabled = true;
		AudioListener.pause = false;
		GameManager.Instance.currentCamera = 1;
		GameManager.Instance.countingStatus = false;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.numBoxes = 0;

		// GameObject.Find only returns active objects, so these are looked up now while they are
		// still active; showDialog and resetFinalDialog later toggle them, and after that they
		// could not be found by name.
		dashBoard = GameObject.Find("DashBoard");
		dialogBox = GameObject.Find("DialogBox");
		gameOverText = GameObject.Find("GameOverText");
		resumeBtnObj =  GameObject.Find("ResumeBtn");
		winText =  GameObject.Find("WinText");
		pauseText = GameObject.Find("PauseText");
		frontWheel = GameObject.Find("WheelFR");
		rareWheel = GameObject.Find("WheelRL");
		helpDialog1 = GameObject.Find("HelpDialog1");
		nextLevelBtn = GameObject.Find("NextButton");
		helpScreen = GameObject.Find("HelpScreen");

		lapTime = 180;
		timerTime = 30;
		
		// Counting starts at once: startTimer and countingStatus end up true although they were
		// cleared above, and initialTime marks the moment it began.
		isFuelReserve = false;
		GameManager.Instance.isGameStart = false;
		GameManager.Instance.startTimer = true;
		initialTime = Time.timeSinceLevelLoad;
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.isAttackPos = true;
		ConsoliAds.Instance.LogScreen("Game Play Screen");
		if(ConsoliAds.Instance.admobBanner)
		{
			ConsoliAds.Instance.HideBanner();

		}
	
	}
	
	void Update()
	{
		// Game over is tested first, so if health hits zero in the same frame the threshold is
		// reached, the round ends as a loss.
		if (GameManager.Instance.PlayerHealth <= 0 && IsFirstTime)
		{
			IsFirstTime = false;
			gameOver();
		}
		if (GameManager.Instance.NumOfEnemiesHit >= GameManager.Instance.LevelThreshold && IsFirstTime)
		{
			IsFirstTime = false;
			gameWin();	
		}			
		// The counter text is rebuilt every frame, for example "Enemies Killed:3/10" with 3 hits
		// against a threshold of 10.
		GameObject.Find("ZombieKilled").GetComponent<UnityEngine.UI.Text>().text = "Enemies Killed:"+GameManager.Instance.NumOfEnemiesHit+"/"+GameManager.Instance.LevelThreshold;
	}
	
	
	/// <summary>
	/// Slides the help screen off and sets isGameStart, which the enemies wait for before they
	/// begin. In mode 1 the timer starts and the Boxes group is hidden; otherwise HelpDialog1 drops
	/// in after one second, stays two seconds, and is moved back up.
	/// </summary>
	IEnumerator hideHelpScreen()
	{
		animateDialog(helpScreen,new Vector3(-8.7f,0,2));
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.isGameStart = true;
		if(GameManager.Instance.selectedMode == 1)
		{
			GameManager.Instance.startTimer = true;
			GameObject.Find("Boxes").SetActive(false);
		}
		else
		{
			yield return new WaitForSeconds(1);
			animateDialog(helpDialog1,new Vector3(0,0.93f,6));
			yield return new WaitForSeconds(2);
			animateDialog(helpDialog1,new Vector3(0,2.6f,6));	
		}
	}
	
	public void pauseButton()
	{
		if(!isGamePaused())
		{
			Debug.Log("Pause called !");		
			GameManager.Instance.pauseStatus = true;
			pauseGame();

		}
	}
	
	void AccelDown()
	{
		if(!isGamePaused())
		{
			isAccelEnabled = true;
		}
	}
	
	void AccelUp()
	{
		if(!isGamePaused())
		{
			isAccelEnabled = false;
		}
	}
	
	void BreakDown()
	{
		if(!isGamePaused())
		{
			isBreakEnabled = true;
		}
	}
	
	void BreakUp()
	{
		if(!isGamePaused())
		{
			isBreakEnabled = false;
		}	
	}
	
	/// <summary>
	/// Toggles drive and moves the Nob object to a raised position (y 0.28) when drive is on or a
	/// lowered one (y -0.53) when it is off, with a half-second bounce.
	/// </summary>
	void DriveForward()
	{
		if(!isGamePaused())
		{
			isDriveEnabled =! isDriveEnabled;
			if(isDriveEnabled == true)
			{
				iTween.MoveTo( GameObject.Find ("Nob"),iTween.Hash("position",new Vector3(3.38f,0.28f,6.916002f), "islocal",true,
		                 			    "easeType",iTween.EaseType.easeOutBounce , "time",0.5f));			
			}
			
			else
			{
				iTween.MoveTo( GameObject.Find ("Nob"),iTween.Hash("position",new Vector3(3.38f,-0.53f,6.916002f), "islocal",true,
		                 			    "easeType",iTween.EaseType.easeOutBounce , "time",0.5f));					
			}		
		}
	}

	/// <summary>
	/// The counter starts at 1 in Start, so the first press makes it 2 (even) and shows camera 0
	/// with the dashboard moved aside to x -8; the next press makes it 3 (odd) and shows camera 1
	/// with the dashboard at x 0.
	/// </summary>
	void SetCurrentCamera()
	{
		if(!isGamePaused())
		{
			GameManager.Instance.currentCamera ++;
			if(GameManager.Instance.currentCamera % 2 == 0)
			{
				cameraArray[0].GetComponent<Camera>().enabled = true;	
				cameraArray[1].GetComponent<Camera>().enabled = false;
				dashBoard.transform.localPosition = new Vector3(-8,0,6);
			}
			else if (GameManager.Instance.currentCamera % 2 == 1)
			{
				cameraArray[0].GetComponent<Camera>().enabled = false;	
				cameraArray[1].GetComponent<Camera>().enabled = true;
				dashBoard.transform.localPosition = new Vector3(0,0,6);
			}	
		}	
	}
	

	
	/// <summary>
	/// Unlike the other input handlers, this one clears drive without checking for a pause or
	/// moving the Nob.
	/// </summary>
	void DriveBack()
	{
		isDriveEnabled = false;
	}

	/// <summary>
	/// Stops the timer and counting, marks game over so isGamePaused turns true, and plays the game
	/// over sound before the dialog is shown.
	/// </summary>
	void gameOver()
	{
		GameManager.Instance.startTimer = false;	
		GameManager.Instance.gameoverStatus = true;
		GameManager.Instance.countingStatus = false;	
		gameStatus = "gameover";
		GameObject.Find("GameOverSound").GetComponent<AudioSource>().Play();		
		showDialog();
				
	}
	
	void gameWin()
	{
		Debug.Log("GameWin");
		gameStatus = "win";
		GameManager.Instance.gameoverStatus = true;
		GameObject.Find("WinSound").GetComponent<AudioSource>().Play();
		// The level counter advances here, before showDialog reads it and before NextBtn or
		// replayBtn use it.
		GameManager.Instance.currentLevel ++;
		// The stored counter rises by at most one per win, only while below 10 and only if the new
		// level passes it. Example: stored 3 and a win that makes the level 4 stores 4; replaying
		// and winning an earlier level leaves it unchanged.
		int counter = PlayerPrefs.GetInt("trackcounter", 0);
		if(counter < 10)
		{
			if (GameManager.Instance.currentLevel > counter)
			{
				counter += 1;
				PlayerPrefs.SetInt("trackcounter", counter);		
					
			}	
		}
		showDialog();
	
	}
	
	void pauseGame()
	{
		GameManager.Instance.pauseStatus = true;
		gameStatus = "pause";
		showDialog();
	}
	
	/// <summary>
	/// Sets which texts and buttons the end or pause dialog shows for gameStatus, then always
	/// starts the slide-in. Hidden items come back through resetFinalDialog after a resume.
	/// </summary>
	void showDialog()
	{
		if(gameStatus == "gameover")
		{
			winText.SetActive(false);
			pauseText.SetActive(false);
			resumeBtnObj.SetActive(false);
			nextLevelBtn.SetActive(false);
			hideFeedBackBtn();
			DialogCam.SetActive(true);
			gameOverText.SetActive(true);
		}
		else if (gameStatus == "win")
		{
			winText.SetActive(true);
			gameOverText.SetActive(false);
			pauseText.SetActive(false);
			resumeBtnObj.SetActive(false);
			showFeedBackBtn();
			Debug.Log("Current Level "+GameManager.Instance.currentLevel);
			// At level 11 the next button gives way to the support button, and the dialog camera
			// is turned on.
			if(GameManager.Instance.currentLevel == 11)
			{
				nextLevelBtn.SetActive(false);
				SupportUsBtn.SetActive(true);
				DialogCam.SetActive(true);
			}
		}
		else if (gameStatus == "pause")
		{
			pauseText.SetActive(true);
			winText.SetActive(false);
			gameOverText.SetActive(false);
			nextLevelBtn.SetActive(false);
			hideFeedBackBtn();
		}

        StartCoroutine (showDialogafterwait());
	}
	
	/// <summary>
	/// Below level 2 the rate button is left as it is in both this method and showFeedBackBtn.
	/// </summary>
	public void hideFeedBackBtn()
	{
		if(GameManager.Instance.currentLevel >= 2 )
		{
			RateUsBtn.SetActive(false);
		}
	}
	
	public void showFeedBackBtn()
	{
		if(GameManager.Instance.currentLevel >= 2 )
		{
			RateUsBtn.SetActive(true);
		}

	}
#region final Dialog Box Button Action

	/// <summary>
	/// Restores time and slides the dialog off to x -900; when the slide completes,
	/// resetFinalDialog is called on this object.
	/// </summary>
	public void resumeBtn()
	{
		
		GameManager.Instance.pauseStatus = false;
		Time.timeScale = 1;
		iTween.MoveTo( dialogBox,iTween.Hash("position",new Vector3(-900,0,0), "islocal",true,
	                 			    "easeType",iTween.EaseType.easeOutBounce , "time",0.5f, "onComplete", "resetFinalDialog", "oncompletetarget", gameObject));
		
	}
	
	public void mainMenuBtn()
	{
		ConsoliAds.Instance.LogEvent("ButtonClick","Game Play", "MainMenuButtonUp", 0);
		Application.LoadLevel(0);
	}
	
    /// <summary>
    /// A win has already advanced the level counter, so it is stepped back here so that reloading
    /// the current scene replays the same level.
    /// </summary>
    public void replayBtn()
    {
        if (gameStatus == "win")
        {
            GameManager.Instance.currentLevel--;
        }
		ConsoliAds.Instance.LogEvent("ButtonClick", "Game Play", "ReplayButtonUp", 0);
        Application.LoadLevel(Application.loadedLevel);
    }
	
	/// <summary>
	/// Scene index is the level counter plus one; after a win the counter is already advanced, so
	/// this loads the scene after the one just won, with index 0 used by mainMenuBtn.
	/// </summary>
	public void NextBtn()
	{
		Application.LoadLevel(GameManager.Instance.currentLevel+1);
	}
	
	/// <summary>
	/// Re-activates the texts and next button that showDialog turned off, so the next showDialog
	/// can hide the ones it does not need.
	/// </summary>
	void resetFinalDialog()
	{
		winText.SetActive(true);
		gameOverText.SetActive(true);
		pauseText.SetActive(true);
		nextLevelBtn.SetActive(true);
	}
#endregion
	
	/// <summary>
	/// True during a pause or after either ending; the input handlers use it to ignore presses.
	/// </summary>
	public bool isGamePaused()
	{
		if(GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}
	
	
	/// <summary>
	/// Hides the box named "Box" plus num and counts it. On the third box the count returns to
	/// zero, HelpDialog2 is shown for two seconds, and then the timer and counting restart from the
	/// current level time.
	/// </summary>
	IEnumerator loadBoxes(int num)
	{
		Debug.Log("Box number "+num);
		GameObject.Find("Box"+num).SetActive(false);
		GameManager.Instance.numBoxes++;
		GameObject.Find("BoxSound").GetComponent<AudioSource>().Play();
		if (GameManager.Instance.numBoxes == 3)
		{
			GameManager.Instance.numBoxes = 0;
			animateDialog(GameObject.Find("HelpDialog2"),new Vector3(0,0.93f,6));
			yield return new WaitForSeconds(2);
			animateDialog(GameObject.Find("HelpDialog2"),new Vector3(0,2.6f,6));
			GameManager.Instance.startTimer = true;
			initialTime = Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus = true;
		}
	}
	
	IEnumerator showNotification(GameObject gameObj)
	{
		animateDialog(gameObj,new Vector3(0,0,6));
		yield return new WaitForSeconds(2);
		animateDialog(gameObj,new Vector3(-8f,0,6));
	}

	void animateDialog(GameObject gameObj, Vector3 points)
	{
		iTween.MoveTo( gameObj,iTween.Hash("position",points, "islocal",true,
	                 			    "easeType",iTween.EaseType.easeOutBounce , "time",0.5f));		
	}
	
	/// <summary>
	/// Called when the dialog slide completes. It freezes game time and, unless the
	/// "cts_unlock_remove_ads" preference is set, shows an ad with a different argument for a pause
	/// than for an ending.
	/// </summary>
	void stopEnvironment()
	{
		Debug.Log("Stop Environment called!");
		Time.timeScale = 0;
		if (gameStatus == "pause")
		{
			if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
			{
				ConsoliAds.Instance.ShowAd(2);
			}

		}
		else
		{
			if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
			{
				ConsoliAds.Instance.ShowAd(3);
			}
		}
		
	}
		
	void resumeEnvironment()
	{
		Time.timeScale = 1;
	}
	
	void levelMapIndicator()
	{
		GameManager.Instance.ZoomInOutModifier(GameObject.Find("Pin"),0.5f,40,1,40);
	}

    /// <summary>
    /// WaitForSeconds runs on scaled time; the scale is still 1 here, since it only drops to zero
    /// when this slide completes. A pause therefore shows the dialog at once, and an ending waits 3
    /// seconds so the sound can play first.
    /// </summary>
    IEnumerator showDialogafterwait()
    {
		if (gameStatus == "pause")
		{
	        yield return new WaitForSeconds(.0f);
		}
		else
		{
			yield return new WaitForSeconds(3f);	
		}
        iTween.MoveTo(dialogBox, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true,
                                "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "onComplete", "stopEnvironment", "oncompletetarget", gameObject));
    }
	
	
	/// <summary>
	/// Unity calls this both when the app is paused and when it resumes, and the same event is
	/// logged in both cases.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		ConsoliAds.Instance.LogEvent("ExitGame","Game Play Scene", "Game is Exit",0);
	}


	public void rateUsBtn()
	{
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		ConsoliAds.Instance.LogEvent("ButtonClick","GamePlayScreen", "RateUs",0);	
	}
	
	public void moreFunBtn()
	{
		Application.OpenURL(ConsoliAds.Instance.asMoreAppsURL);
		ConsoliAds.Instance.LogEvent("ButtonClick","GamePlayScreen", "moreFunURL",0);	
	}
	
	public void supportGame()
	{
		SupportDialog.SetActive(true);
	}
	
	/// <summary>
	/// Closes the support dialog and buys the second item in the goods list.
	/// </summary>
	public void giveDonation()
	{
		SupportDialog.SetActive(false);	
		Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[1].ItemId);
		ConsoliAds.Instance.LogEvent("ButtonClick","GamePlayScreen", "giveDonation",0);
	}
	
	public void noThanksBtn()
	{
		SupportDialog.SetActive(false);	
	}
		
}
