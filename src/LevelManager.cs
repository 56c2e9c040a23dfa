/*
 * Runs one driving level. Awake reads the mode, level, car and settings from PlayerPrefs, then
 * switches on the matching car, level objects, roadblocks and UI toggles. Start places the player
 * and the AI pursuit cars, counts three-star levels for achievements, and holds play behind a
 * timed tutorial through isReadytoGo. Each frame, Update refreshes the HUD, drains the nitro
 * gauge, activates nearby AI zones and handles Escape for pause and resume. Button handlers pause
 * by freezing Time.timeScale and audio, save settings, credit rewards to "Tcoins" and leave
 * through LoadAsynchronously, which drives the loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour {

	/// <summary>
	/// False while a tutorial panel is up; PauseMenu1 does nothing until a tutorial timer or Start
	/// sets it true.
	/// </summary>
	public bool isReadytoGo;
	/// <summary>
	/// Awake assigns this only when it is null. Unity's overloaded == treats a destroyed manager
	/// from a previous scene as null, so a reloaded scene's manager takes over.
	/// </summary>
	public static LevelManager StaticInstance;
	/// <summary>
	/// Set in Awake from PlayerPrefs "Mode" (1 to 4). Any other stored value leaves whatever value
	/// the inspector serialized.
	/// </summary>
	public enum PlayMode {Arrivial,Checkpoint,Parking,FreeMode};

	public GameObject levcomptObj;
	public GameObject pauseMenuObj;
	public GameObject levFailedObj;
	/// <summary>
	/// On-screen driving controls: hidden by PauseMenu1 and shown again by ResumeMenu.
	/// </summary>
	public GameObject[] Controller;
	public GameObject loadingObj;
	[HideInInspector]
	public bool isPauseMenu;
	[HideInInspector]
	public bool isLevelComplete;
	[HideInInspector]
	public bool isLevelFailed;
	public Transform playerCar;
	[HideInInspector]
	public RCC_CarControllerV3 PlayerSrObj;
	/// <summary>
	/// DOTween animations restarted when the pause menu opens and played backwards when it closes.
	/// </summary>
	public DG.Tweening.DOTweenAnimation[] pauseAnim;
	/// <summary>
	/// AICarShow keeps each zone active only while the player is within 400 units of it.
	/// </summary>
	public GameObject[] carAIZone1;
	/// <summary>
	/// Time.time captured in Awake; BacktoHome adds the elapsed time since then to "TimeSpend".
	/// </summary>
	private float startTime;
	public GameObject MusicON,MusicOFF;
	public GameObject vehicleON,vehicleOFF;
	public GameObject[] AllCars;
	/// <summary>
	/// Indexed by "ArrivalLevelID"; only the current level's entry is activated.
	/// </summary>
	public GameObject[] ArrivalLevels;
	public Transform[] PlayerPosArrival;
	public Text destanccetxt,speedtxt;
	public GameObject[] AllStars;
	public Text[] finishTXT,jobdoneTXTObj;
	public GameObject[] Jobsdone;
	public FinishLine finishlineObj;
	[HideInInspector]
	public int Bonusvalue;
	/// <summary>
	/// For even arrival IDs 2 to 20, Awake activates index ID / 2 - 1 here and in destblocks.
	/// </summary>
	public GameObject[] roadblocks;
	public GameObject[] destblocks; 
	public GameObject besttimeUI,FreemodeTimer,MinimapObj;
	[HideInInspector]
	public Vector3 targetPosition;
	/// <summary>
	/// Number of levels across all three modes stored with exactly 3 stars; Start recomputes it.
	/// </summary>
	int StarCtr;
	[HideInInspector]
	public float LevelDist;
	[HideInInspector]
	public FinishLine gameFinishedObj;
	[HideInInspector]
	public int resumercounter;
	public GameObject crashResumeBtn,ArrivalHelp,CheckPTHelp;
	public GameObject ArrowObjARR,ArrowObjCK;
	public bool isAdsOpened;
	public AIHealth AIHealthObj;
	private Vector3 lastPosition;
	public float distanceTravelled;
	public GameObject particleObj;
	/// <summary>
	/// Each entry is a parent transform whose children are the AI car spawn points for that level.
	/// </summary>
	public Transform[] AICarSTPosArrival,AICarSTPosCheckPt,AICarSTPosParking;
	public GameObject[] AIChiefCars,AllWayPoints,AllBrakeZones;

	/// <summary>
	/// True for even, nonzero arrival IDs. Such levels skip waypoints, brake zones and AI pursuit
	/// car placement, and show the call-answered panel on completion.
	/// </summary>
	public bool isEmergencyLevel;
	public Image nitrobtnObj;
	public GameObject wheelSteerOFF,wheelSteerON,ArrowSteerOFF,ArrowSteerON;

    /// <summary>
    /// Scene load in progress, polled each frame by LoadAsynchronously.
    /// </summary>
    AsyncOperation ao;
	public Image fillImage;

	public Image playerHealth;
	public Transform cameraObj,cameraControllerObj;
    public Sprite[] countdown;
    public Image counterImg;
    public GameObject continueMenuObj ;
    public GameObject brustedObj,callansweredObj;
    [HideInInspector]
    public bool iscontinuethemenu ;
    /// <summary>
    /// Reset to 0 in Awake; LevelCompleteMenu fills the reward texts and credits coins only while
    /// it is still 0.
    /// </summary>
    public int doublerewardCounter;
    public GameObject dbrewardBtn;
    public Text levenotxt;
    public GameObject tutorialPersuitObj, tutorialArrivalObj;
    public Text healthpaercet;
    public  ChatboostAds chartboostObj;
    public static bool isFromPlayMenu;
    public PlayMode playmode;
    /// <summary>
    /// Static, so the count survives scene reloads. Update shows an ad once it reaches 2, then
    /// resets it.
    /// </summary>
    static public int adscounter;
    /// <summary>
    /// Initializes Awake()
    /// </summary>
    void Awake () {

		if (StaticInstance == null) {
			StaticInstance = this;
		}
		// Start a level with "pauseback" cleared; PausetoHome and ToLevelPage set it to 1 before
		// loading Home.
		PlayerPrefs.SetInt ("pauseback",0);
		isLevelComplete = false;
		isLevelFailed = false;

		AudioListener.volume = 1f;
		AudioListener.pause = false;
        doublerewardCounter = 0;

        // Time.timeScale is global and survives scene loads, so a scene reloaded while paused
        // would otherwise start frozen.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt ("Mode") == 1) {
			playmode = PlayMode.Arrivial;
			// Example: ID 4 is an emergency level; IDs 0, 3 and 5 are not.
			if (PlayerPrefs.GetInt ("ArrivalLevelID") % 2 == 0 && PlayerPrefs.GetInt ("ArrivalLevelID")!=0) {
				isEmergencyLevel = true;
			}
		} else if (PlayerPrefs.GetInt ("Mode") == 2) {
			playmode = PlayMode.Checkpoint;
		} else if (PlayerPrefs.GetInt ("Mode") == 3) {
			playmode = PlayMode.Parking;
		} else if (PlayerPrefs.GetInt ("Mode") == 4) {
			playmode = PlayMode.FreeMode;
			besttimeUI.SetActive (false);
			// Free mode has no pursuit, so the AI pursuit cars and the best-time UI are hidden and
			// the free-mode timer is shown.
			for (int j = 0; j < AIChiefCars.Length; j++) {
				AIChiefCars [j].SetActive (false);
			}
			FreemodeTimer.SetActive (true);
		}
		startTime = Time.time;

		// Every car is deactivated first, so exactly the one at "CarID" stays active; "CarID" must
		// be a valid index into AllCars.
		for (int i = 0; i < AllCars.Length; i++) {
			AllCars [i].SetActive (false);
		}

		AllCars [PlayerPrefs.GetInt ("CarID")].SetActive (true);
		playerCar = StaticInstance.AllCars [PlayerPrefs.GetInt ("CarID")].transform;

		if (playmode == PlayMode.Arrivial) {
			ArrivalLevels [PlayerPrefs.GetInt ("ArrivalLevelID")].SetActive (true);
			targetPosition = ArrivalLevels [PlayerPrefs.GetInt ("ArrivalLevelID")].transform.position;
			// Example: ID 6 activates roadblocks[2] and destblocks[2]. Odd IDs, and IDs above 20,
			// activate no roadblock.
			if (PlayerPrefs.GetInt ("ArrivalLevelID") == 2) {
				roadblocks [0].SetActive (true);
				destblocks [0].SetActive (true);
			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 4) {
				roadblocks [1].SetActive (true);
				destblocks [1].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 6) {
				roadblocks [2].SetActive (true);
				destblocks [2].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 8) {
				roadblocks [3].SetActive (true);
				destblocks [3].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 10) {
				roadblocks [4].SetActive (true);
				destblocks [4].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 12) {
				roadblocks [5].SetActive (true);
				destblocks [5].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 14) {
				roadblocks [6].SetActive (true);
				destblocks [6].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 16) {
				roadblocks [7].SetActive (true);
				destblocks [7].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 18) {
				roadblocks [8].SetActive (true);
				destblocks [8].SetActive (true);

			} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 20) {
				roadblocks [9].SetActive (true);
				destblocks [9].SetActive (true);

			}

			// Waypoints and brake zones share the level's index and are needed only when AI cars
			// are placed.
			if (!isEmergencyLevel) {
				AllWayPoints [PlayerPrefs.GetInt ("ArrivalLevelID")].SetActive (true);
				AllBrakeZones [PlayerPrefs.GetInt ("ArrivalLevelID")].SetActive (true);
			}

		} else if (playmode == PlayMode.FreeMode && playerCar!=null) {

			// Free mode hides the whole health bar by deactivating its parent.
			playerHealth.transform.parent.gameObject.SetActive (false);

		}

		// A stored value of 1 means "off": the OFF toggle is shown. VSound 1 also mutes the
		// AudioListener.
		if (PlayerPrefs.GetInt ("GMusic") == 1) {
			MusicON.SetActive (false);
			MusicOFF.SetActive (true);
		} 
		if (PlayerPrefs.GetInt ("VSound") == 1) {
			vehicleON.SetActive (false);
			vehicleOFF.SetActive (true);
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}

		// 1 marks arrow steering as the active control scheme and 2 marks the wheel. Any other
		// value leaves the toggles as the scene set them.
		if (PlayerPrefs.GetInt ("controll") == 1) {
			ArrowSteerON.SetActive (true);
			ArrowSteerOFF.SetActive (false);
			wheelSteerOFF.SetActive (true);
			wheelSteerON.SetActive (false);

		} else if (PlayerPrefs.GetInt ("controll") == 2) {
			ArrowSteerON.SetActive (false);
			ArrowSteerOFF.SetActive (true);
			wheelSteerOFF.SetActive (false);
			wheelSteerON.SetActive (true);

        }

    }
    /// <summary>
    /// Initializes the Start() 
    /// </summary>
    void Start () {
        // Takes the first active ChatboostAds in the scene and requests ads right away, so one
        // must exist or the next call throws.
        chartboostObj = GameObject.FindObjectOfType<ChatboostAds>();
        chartboostObj.RequestAds();
        isFromPlayMenu = true;
        // Relies on Awake having already picked playerCar; Unity runs every Awake before any
        // Start.
        PlayerSrObj = playerCar.GetComponent<RCC_CarControllerV3> ();
		gameFinishedObj = GameObject.FindObjectOfType<FinishLine> ();
		if (playerCar != null && playmode == PlayMode.Arrivial) {
			// Copies both position and rotation from the level's spawn transform.
			playerCar.position = PlayerPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].position;
			playerCar.rotation = Quaternion.Euler (PlayerPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].eulerAngles.x, PlayerPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].eulerAngles.y, PlayerPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].eulerAngles.z);
			if (!isEmergencyLevel) {
				// Random.Range(0, 5) on ints yields 0 to 4. Spawn point 0 gets rCar. The i == 0
				// block below then picks rCar for point 1 and otrCar for later points. Example:
				// rCar 3 puts car 3 at point 0, car 4 at point 1 and car 1 at point 2. Each point
				// after 2 moves that same otrCar again.
				int rCar = Random.Range (0, 5);
				int otrCar = 0;
				for (int i = 0; i < AICarSTPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].childCount; i++) {
					if (i > 1) {
						rCar = otrCar;
					}
					AIChiefCars [rCar].transform.position = AICarSTPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].GetChild (i).position;
					AIChiefCars [rCar].transform.rotation = Quaternion.Euler (AICarSTPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].GetChild (i).eulerAngles.x, AICarSTPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].GetChild (i).eulerAngles.y, AICarSTPosArrival [PlayerPrefs.GetInt ("ArrivalLevelID")].GetChild (i).eulerAngles.z);
					AIChiefCars [rCar].SetActive (true);

					if (i == 0) {
						if(rCar==0){
							rCar = 1;
							otrCar = 2;
						}
						else if(rCar==1){
							rCar = 2;
							otrCar = 3;
						}
						else if(rCar==2){
							rCar = 3;
							otrCar = 0;
						}
						else if(rCar==3){
							rCar = 4;
							otrCar = 1;
						}
						else if(rCar==4){
							rCar = 2;
							otrCar = 3;
						}
					}
				}
			}
		}

		finishlineObj = GameObject.FindObjectOfType<FinishLine> ();
		// Completion of any level in any mode (a stored level ID above 0) reports this achievement
		// as 100 percent. The callback ignores the result.
		if (PlayerPrefs.GetInt ("ArrivalLevelID") > 0 || PlayerPrefs.GetInt ("CkPointLevelID")>0|| PlayerPrefs.GetInt ("ParkingLevelID")>0) {
			if (Social.localUser.authenticated) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_1", 100, (bool success) => {
				});
			}
		}
		int totalarrLevels = PlayerPrefs.GetInt ("ArrivalLevelNum");
		int totalckpntLevels = PlayerPrefs.GetInt ("CkPointLevelNum");
		int totalPkLevels = PlayerPrefs.GetInt ("ParkingLevelNum");
		StarCtr = 0;
		// Each mode keeps its stars under a prefix plus the level index; only exact 3-star entries
		// count.
		for (int j = 0; j < totalarrLevels; j++) {
			if (PlayerPrefs.GetInt ("LevelStarAR" + j.ToString()) == 3) {
				StarCtr++;
			}

		}
		for (int j = 0; j < totalckpntLevels; j++) {
			if (PlayerPrefs.GetInt ("LevelStarCK" + j.ToString()) == 3) {
				StarCtr++;
			}

		}
		for (int j = 0; j < totalPkLevels; j++) {
			if (PlayerPrefs.GetInt ("LevelStarPK" + j.ToString()) == 3) {
				StarCtr++;
			}
		}
		// Slides a window of three consecutive parking levels and reports on the first one that is
		// fully 3-star. Example: 5 levels checks (0,1,2), (1,2,3) and (2,3,4); the bound keeps j +
		// 2 below the total.
		for (int j = 0; j <= (totalPkLevels - 3); j++) {
			if (PlayerPrefs.GetInt ("LevelStarPK" + j.ToString()) == 3) {
				if (PlayerPrefs.GetInt ("LevelStarPK" + (j + 1).ToString()) == 3) {
					if (PlayerPrefs.GetInt ("LevelStarPK" + (j + 2).ToString()) == 3) {
						if (Social.localUser.authenticated) {
							Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2", 100, (bool success) => {
							});
						}
						break;
					}

				}

			}
		}
		// Arrival level 0 shows the pursuit tutorial and level 2 shows the arrival tutorial.
		// Invoke uses scaled time, so the 5 seconds count only while the game is unpaused.
		if (PlayerPrefs.GetInt ("ArrivalLevelID") == 0 && playmode == PlayMode.Arrivial) {
			tutorialPersuitObj.SetActive (true);
			isReadytoGo = false;
			Invoke ("TutotialTimerPersuitShow", 5);

		} else if (PlayerPrefs.GetInt ("ArrivalLevelID") == 2 && playmode == PlayMode.Arrivial) {
			tutorialArrivalObj.SetActive (true);
			isReadytoGo = false;
			Invoke ("TutotialTimerArrivalShow", 5);
		} else {
			isReadytoGo = true;
		}
	}
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // Always shows the arrival ID, whatever the play mode.
        levenotxt.text = "Level:" + PlayerPrefs.GetInt("ArrivalLevelID");
        // Example: a fill of 0.634 gives 63%.
        healthpaercet.text = "" + (int)(playerHealth.fillAmount * 100) + "%";
        NitroButtonShow();
        if (PlayerSrObj != null)
        {
            // The cast binds before the division, so this is integer division: 1234.7 becomes
            // 1234, then 123.
            destanccetxt.text = "" + (int)PlayerSrObj.distanceTravelled/10;
        }
        if (PlayerSrObj != null)
        {
            speedtxt.text = "" + (int)PlayerSrObj.speed + " km/h";
        }

		// Escape closes an open pause menu. Otherwise it pauses only when no completion, failure,
		// continue, tutorial or loading panel is showing.
		if (Input.GetKeyUp (KeyCode.Escape)) {			
			if (pauseMenuObj.activeSelf) {
				ResumeMenu ();
			} else {
				if(!levcomptObj.activeSelf && !levFailedObj.activeSelf && !continueMenuObj.activeSelf && !tutorialPersuitObj.activeSelf && !loadingObj.activeSelf && !tutorialArrivalObj.activeSelf){
					PauseMenu1 ();
				}
			}
		

        }

        AICarShow ();
        // Shows an ad unless "RemoveAds" is 1. The counter is reset either way, so the next ad
        // needs two more increments.
        if (adscounter >= 2)
        {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
				chartboostObj.showAds ();
            }
            adscounter = 0;
        }

    }
    /// <summary>
    /// Tutotials the timer persuit show.
    /// </summary>
    public void TutotialTimerPersuitShow()
    {
        // Invoked from Start after 5 seconds; hides the panel and allows pausing.
        tutorialPersuitObj.SetActive (false);
		isReadytoGo = true;

    }
    /// <summary>
    /// Tutotials the timer arrival show.
    /// </summary>
    public void TutotialTimerArrivalShow()
    {
        // Arrival-tutorial counterpart of TutotialTimerPersuitShow, also invoked from Start.
        tutorialArrivalObj.SetActive(false);
        isReadytoGo = true;
    }
    /// <summary>
    /// Doubles the rewards 
    /// </summary>
    public void DoubleRewardShow()
    {
        // Recomputes the same three parts as LevelCompleteMenu and labels each "X 2". It then adds
        // the sum once more to "Tcoins", on top of the amount LevelCompleteMenu credited in
        // Arrival or FreeMode. Example: 1 min 20 s gives 800, health 0.6 gives 400, and 3 crashes
        // below level 10 give 300. That totals 1500, displayed as 3000, with 1500 added.
        float doubleReward = 0;
        // Hiding the button prevents a second press from crediting again.
        dbrewardBtn.SetActive(false);
        finishTXT[3].text = "$" + (int)((finishlineObj.minutes * 60 + finishlineObj.seconds) * 10) + " X 2";
        doubleReward += (finishlineObj.minutes * 60 + finishlineObj.seconds) * 10;
        // Health bands: above 0.75 gives 500, above 0.5 gives 400, above 0.25 gives 300, above 0
        // gives 100, and exactly 0 gives nothing.
        if (playerHealth.fillAmount > 0.75f)
        {
            finishTXT[4].text = "$" + 500 + " X 2";
            doubleReward += 500;
        }
        else if (playerHealth.fillAmount > 0.5f && playerHealth.fillAmount <= 0.75f)
        {
            finishTXT[4].text = "$" + 400 + " X 2";
            doubleReward += 400;
        }
        else if (playerHealth.fillAmount > 0.25f && playerHealth.fillAmount <= 0.5f)
        {
            finishTXT[4].text = "$" + 300 + " X 2";
            doubleReward += 300;
        }
        else if (playerHealth.fillAmount > 0 && playerHealth.fillAmount <= 0.25f)
        {
            finishTXT[4].text = "$" + 100 + " X 2";
            doubleReward += 100;

        }
        // Each crash is worth 100 coins below level 10 and 200 from level 10 on.
        if (PlayerPrefs.GetInt("ArrivalLevelID") < 10)
        {
            finishTXT[5].text = "$ " + AIHealth.totalCrashes * 5 * 20 + " X 2";
            doubleReward += AIHealth.totalCrashes * 5 * 20;
        }
        else if (PlayerPrefs.GetInt("ArrivalLevelID") >= 10)
        {
            finishTXT[5].text = "$" + AIHealth.totalCrashes * 10 * 20 + " X 2";
            doubleReward += AIHealth.totalCrashes * 10 * 20;
        }
        finishTXT[6].text = "$" + (int)(doubleReward * 2);
        PlayerPrefs.SetInt("Tcoins", (PlayerPrefs.GetInt("Tcoins") + (int)doubleReward));
    }
    /// <summary>
    /// Cancels the continue menu.
    /// </summary>
    public void CancelContinueMenu()
    {
        // Marks the continue offer as declined, then swaps the continue panel for the failure
        // panel.
        iscontinuethemenu = true;
        continueMenuObj.SetActive(false);
        levFailedObj.SetActive(true);
    }
    /// <summary>
    /// Show the next level 
    /// </summary>
    public void NextLev()
	{
		// The arrival ID advances only while below 19, so it tops out at 19. The checkpoint ID
		// stops at 10. Parking picks a random level from 0 to 9.
		if (playmode == PlayMode.Arrivial) {
			if (PlayerPrefs.GetInt ("ArrivalLevelID") < 19) {
				PlayerPrefs.SetInt ("ArrivalLevelID", PlayerPrefs.GetInt ("ArrivalLevelID") + 1);
			}

		} else if (playmode == PlayMode.Checkpoint) {
			if (PlayerPrefs.GetInt ("CkPointLevelID") < 10) {
				PlayerPrefs.SetInt ("CkPointLevelID", PlayerPrefs.GetInt ("CkPointLevelID") + 1);
			}
		} else if (playmode == PlayMode.Parking) {
			PlayerPrefs.SetInt ("ParkingLevelID", Random.Range (0, 10));
		}

		Time.timeScale = 1;
		if (levcomptObj != null) {
			levcomptObj.SetActive (false);
		}
		SoundController.Static.playBackSound ();
        // The flag is stored when leaving "scene3"; nothing in this class reads it.
        if (SceneManager.GetActiveScene().name == "scene3") {
			PlayerPrefs.SetInt ("scene3bool", 1);

		}
        if(PlayerPrefs.GetInt ("RemoveAds") != 1)
        {
            adMobManager.myAdmobInstance.ShowInterAdLevelCompletion();
        }
		// Reloads the current scene, which then reads the updated level IDs in Awake.
		StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
	}
    /// <summary>
    /// Replayes the position of the player
    /// </summary>
    public void RePositionPlayer()
    {
        // Keeps only the yaw, nudged by 2 degrees, so pitch and roll are zeroed. Lifting 1 unit
        // puts an upended car back on its wheels above the ground.
        playerCar.rotation = Quaternion.Euler(0, playerCar.eulerAngles.y+2, 0);
        playerCar.position =new Vector3(playerCar.position.x, playerCar.position.y + 1, playerCar.position.z);
    }
    /// <summary>
    /// Retries the level
    /// </summary>
    public void RetryLev()
    {
		Time.timeScale = 1;
		if (levFailedObj != null) {
			levFailedObj.SetActive (false);
		}

        // The counter is raised twice per retry. Starting from 1, the first raise reaches 2, shows
        // an ad and stores "ads"; the second reaches 3 and resets to 0. Starting from 0, it ends
        // at 2 with no ad shown here.
        adscounter++;
        if (adscounter >= 2)
        {

            PlayerPrefs.SetInt("ads", adscounter);
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                chartboostObj.showAds();
            }
            
        }
        SoundController.Static.playBackSound ();
		AudioListener.pause= false;
		// Picks a new random parking level on every retry, whatever the mode.
		PlayerPrefs.SetInt ("ParkingLevelID", Random.Range (0, 10));
		StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
        adscounter++;
        if (adscounter >= 3 )
        {
            adscounter = 0;

        }

    }
    /// <summary>
    /// Shows the AI cars
    /// </summary>
    public void AICarShow()
	{
	
		// Skips the check while there is no player car. The 400-unit cutoff turns distant zones
		// off so they do not run.
		for (int i = 0; i < carAIZone1.Length; i++) {
			if (playerCar != null) {
				float dis = Vector3.Distance (playerCar.transform.position, carAIZone1 [i].transform.position);
				if (dis >= 400) {
					carAIZone1 [i].SetActive (false);
				} else {
					carAIZone1 [i].SetActive (true);
				}
			}
		}
	}
    /// <summary>
    /// Loads the Level 
    /// </summary>
    /// <param name="levelName"></param>
    /// <returns></returns>
    IEnumerator LoadAsynchronously(string levelName)
	{
		
		// Shows the loading panel and mirrors the load progress into the fill bar every frame
		// until the new scene replaces this one.
		ao = SceneManager.LoadSceneAsync (levelName);
		loadingObj.SetActive (true);
		while (!ao.isDone) {
			fillImage.fillAmount = ao.progress ;
			yield return null;
		}

	}
    /// <summary>
    /// users can returns to the home page from the level
    /// </summary>
    public void BacktoHome()
	{
		Time.timeScale = 1;
		SoundController.Static.playBackSound ();
		// Adds this run's distance and time to the lifetime stats only when a result panel is
		// showing; a mid-level exit adds nothing.
		if(levcomptObj.activeSelf){
			PlayerPrefs.SetInt ("TravelledDistance",PlayerPrefs.GetInt("TravelledDistance") + (int)PlayerSrObj.distanceTravelled);
			PlayerPrefs.SetFloat ("TimeSpend",PlayerPrefs.GetFloat("TimeSpend") + (Time.time-startTime));
		}
		if(levFailedObj.activeSelf){
			PlayerPrefs.SetInt ("TravelledDistance",PlayerPrefs.GetInt("TravelledDistance") + (int)PlayerSrObj.distanceTravelled);
			PlayerPrefs.SetFloat ("TimeSpend",PlayerPrefs.GetFloat("TimeSpend") + (Time.time-startTime));
		}

		if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
			chartboostObj.showAds ();
		}
        StartCoroutine(LoadAsynchronously("Home"));

	}
    /// <summary>
    /// /From Pause menu to Home Level
    /// </summary>
    public void PausetoHome()
	{
		
		// Free mode leaves through BacktoHome and keeps "pauseback" at 0. Other modes set it to 1
		// before loading Home.
		if (playmode == PlayMode.FreeMode) {
			BacktoHome ();
			PlayerPrefs.SetInt ("pauseback",0);
		} else {
			Time.timeScale = 1;
			SoundController.Static.playBackSound ();
			PlayerPrefs.SetInt("pauseback",1);
			if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
				chartboostObj.showAds ();
			}
            StartCoroutine(LoadAsynchronously("Home"));
		}
	}
    /// <summary>
    /// To the home level page
    /// </summary>
    public void ToLevelPage()
	{
		// Same exit as PausetoHome's non-free path, but it shows the other ad type.
		Time.timeScale = 1;
		SoundController.Static.playBackSound ();
		PlayerPrefs.SetInt("pauseback",1);
		if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
			adMobManager.myAdmobInstance.ShowInterAdExit();
		}
        StartCoroutine(LoadAsynchronously("Home"));
	}
    /// <summary>
    /// Sets the camera 
    /// </summary>
    public void switchCamera1()
	{
		// Toggles between the follow camera and the orbit controller, so exactly one of them stays
		// enabled.
		if (cameraObj.GetComponent<RCC_Camera> ().enabled) {
			cameraObj.GetComponent<RCC_Camera> ().enabled = false;
			cameraControllerObj.GetComponent<RCC_CameraOrbit> ().enabled = true;
		} else {
			cameraObj.GetComponent<RCC_Camera> ().enabled = true;
			cameraControllerObj.GetComponent<RCC_CameraOrbit> ().enabled = false;
		}
	}
    /// <summary>
    /// Showes the resume menu
    /// </summary>
    public void ResumeMenu()
	{
		// Undoes each step of PauseMenu1: unfreezes time and audio, restores the controls and
		// minimap, and reverses the pause animations.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		pauseMenuObj.SetActive (false);
		for (int k = 0; k < Controller.Length; k++) {
			Controller[k].SetActive(true);
		}
		PlayerSrObj.SoundSettingMenu ();
		MinimapObj.SetActive (true);
		for (int l = 0; l < pauseAnim.Length; l++) {
			pauseAnim [l].DOPlayBackwards ();
		}
		AudioListener.pause = false;
		SoundController.Static.PlayButtonClickSound ();

	}
    /// <summary>
    /// Readys to start the game
    /// </summary>
    public void ReadytoStartMenu()
	{
		ArrivalHelp.SetActive (false);
	}

    /// <summary>
    /// Set the OFFReminder
    /// </summary>
    public void OFFReminder()
	{
		// Only arrival mode has the arrow. "ArrivalHelp" is stored as 1 while the arrow is shown
		// and 0 while it is hidden.
		if (playmode == PlayMode.Arrivial) {
			if (!ArrowObjARR.activeSelf) {
				PlayerPrefs.SetInt ("ArrivalHelp", 1);
				ArrowObjARR.SetActive (true);
			} else {
				PlayerPrefs.SetInt ("ArrivalHelp", 0);
				ArrowObjARR.SetActive (false);
			}

		}
	}
    /// <summary>
    /// Resumes the crached menu
    /// </summary>
    public void ResumeCrashedMenu()
	{
		
		// Delegates the resume to the finish-line object and counts how many times a crash resume
		// was used.
		gameFinishedObj.ResumeMenu ();
		resumercounter ++;
	}
    /// <summary>
    /// Users will get the option to pause the game from here
    /// </summary>
    public void PauseMenu1()
	{
		// Ignored until isReadytoGo is true, so a tutorial cannot be paused. The click sound plays
		// before time and audio are frozen.
		if (StaticInstance.isReadytoGo){
		toHideControllMenu ();
			pauseMenuObj.SetActive (true);
			for (int l = 0; l < pauseAnim.Length; l++) {
				pauseAnim [l].DORestart ();
			}
			SoundController.Static.PlayButtonClickSound ();
			MinimapObj.SetActive (false);
			AudioListener.volume = 0;
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
	}
	/// <summary>
	/// Runs every frame from Update. While boosting with enough gas and NoS, the fill drops 0.02
	/// per frame, so it empties from full in 50 frames. Any other frame refills it at once.
	/// </summary>
	public void NitroButtonShow()
	{
		if(PlayerSrObj.boostInput >1.5f && PlayerSrObj._gasInput>=0.8f && PlayerSrObj.NoS>5){
			if (nitrobtnObj.fillAmount >0) {
				nitrobtnObj.fillAmount -= 0.02f;
			} 
		}else{
			nitrobtnObj.fillAmount = 1;
		}
	}
	/// <summary>
	/// Flips the active state of whichever object the button passes in.
	/// </summary>
	public void PolishLightShow(GameObject polishlightObj)
	{
		if (!polishlightObj.activeSelf) {
			polishlightObj.SetActive (true);
		} else {
			polishlightObj.SetActive (false);
		}
	}
	public void toHideControllMenu()
	{
		for (int k = 0; k < Controller.Length; k++) {
			Controller[k].SetActive(false);
		}
	}
	public void toShowHideenControllMenu()
	{
		for (int k = 0; k < Controller.Length; k++) {
			Controller[k].SetActive(true);
		}
	}
	/// <summary>
	/// The stored value 1 means music off, matching the check in Awake.
	/// </summary>
	public void gameSoundToOFF()
	{
		MusicON.SetActive (false);
		MusicOFF.SetActive (true);
		PlayerPrefs.SetInt ("GMusic", 1);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}
	public void gameSoundToON()
	{
		MusicON.SetActive (true);
		MusicOFF.SetActive (false);
		PlayerPrefs.SetInt ("GMusic", 0);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}

	public void vehicleSoundToOFF()
	{
		vehicleON.SetActive (false);
		vehicleOFF.SetActive (true);
		PlayerPrefs.SetInt ("VSound", 1);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}
	public void vehicleSoundToON()
	{
		vehicleON.SetActive (true);
		vehicleOFF.SetActive (false);
		PlayerPrefs.SetInt ("VSound", 0);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}
	/// <summary>
	/// Mirrors the sound toggles: 1 means vibration off.
	/// </summary>
	public void VibrationToOFF()
	{
		PlayerPrefs.SetInt ("vibration", 1);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}
	public void VibrationToON()
	{
		PlayerPrefs.SetInt ("vibration", 0);
		PlayerSrObj.SoundSettingMenu ();
		SoundController.Static.PlayButtonClickSound ();
	}
	public void OptionMenu()
	{
		
		SoundController.Static.PlayButtonClickSound ();
	}
	public void ControllMenu()
	{
		
		// Swaps the scheme between 1 and 2 along with its toggles. If neither value is stored,
		// only the click sound plays.
		if (PlayerPrefs.GetInt ("controll") == 1) {
			PlayerPrefs.SetInt ("controll", 2);
			wheelSteerOFF.SetActive (false);
			ArrowSteerOFF.SetActive (true);
			wheelSteerON.SetActive (true);
			ArrowSteerON.SetActive (false);

		} else if (PlayerPrefs.GetInt ("controll") == 2) {
			PlayerPrefs.SetInt ("controll", 1);
			wheelSteerOFF.SetActive (true);
			ArrowSteerOFF.SetActive (false);
			wheelSteerON.SetActive (false);
			ArrowSteerON.SetActive (true);
		}
		SoundController.Static.PlayButtonClickSound ();
	}

	/// <summary>
	/// Activates every car in the given array; HideAICars below does the reverse.
	/// </summary>
	public void ShowAICars(GameObject[] AICars)
	{
		for (int i = 0; i < AICars.Length; i++) {

			AICars [i].SetActive (true);
		}

	}
	public void HideAICars(GameObject[] AICars)
	{
		for (int i = 0; i < AICars.Length; i++) {
			AICars [i].SetActive (false);
		}
	}
	public void LevelCompleteMenu()
	{
        // StarCounter 1 to 3 lights that many stars and shows the matching job-done text and
        // panel, at index StarCounter - 1.
        if (finishlineObj.StarCounter == 3)
        {
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(true);
            AllStars[2].SetActive(true);
            jobdoneTXTObj[2].gameObject.SetActive(true);
            Jobsdone[2].SetActive(true);
        }
        else if (finishlineObj.StarCounter == 2)
        {
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(true);
            AllStars[2].SetActive(false);
            jobdoneTXTObj[1].gameObject.SetActive(true);
            Jobsdone[1].SetActive(true);
        }
        else if (finishlineObj.StarCounter == 1)
        {
            AllStars[0].SetActive(true);
            AllStars[1].SetActive(false);
            AllStars[2].SetActive(false);
            jobdoneTXTObj[0].gameObject.SetActive(true);
            Jobsdone[0].SetActive(true);
        }
        else if (finishlineObj.StarCounter == 0)
        {
            AllStars[0].SetActive(false);
            AllStars[1].SetActive(false);
            AllStars[2].SetActive(false);
        }
        // Emergency levels end with the call-answered panel; other levels end with the busted
        // panel.
        if (isEmergencyLevel)
        {
            brustedObj.SetActive(false);
            callansweredObj.SetActive(true);
        }
        else
        {
            brustedObj.SetActive(true);
            callansweredObj.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ArrivalLevelID") == 0)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("ArrivalLevelID") >= 4)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("ArrivalLevelID") >= 5)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("Tcoins") >= 5000)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_6", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("Tcoins") >= 10000)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_7", 100, (bool success) => {
                });
            }
        }
        if (playerHealth.fillAmount >= 1)
        {

            if (Social.localUser.authenticated)
            {
                // An extra life is granted only on full health and only while signed in;
                // achievement 11 is reported at 3 lives.
                PlayerPrefs.SetInt("life", PlayerPrefs.GetInt("life") + 1);
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("ArrivalLevelID") >= 9)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_9", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("ArrivalLevelID") >= 11)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("life") >= 3)
        {

            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_11", 100, (bool success) => {
                });
            }
        }
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            chartboostObj.showAds();

        }

        // TotalCoins stays 0 unless the finish line exists and doublerewardCounter is 0. Example:
        // 45 s gives 450, health 0.8 gives 500, and 2 crashes at level 12 give 400, for a total of
        // 950.
        float TotalCoins = 0;
		if (finishlineObj != null) {
			finishTXT [0].text = "" + (int)(finishlineObj.minutes * 60 + finishlineObj.seconds)+" Sec";
			finishTXT [1].text = "" + (int)(playerHealth.fillAmount*100);
			finishTXT [2].text = "" + AIHealth.totalCrashes;
            if (doublerewardCounter == 0)
            {
                finishTXT[3].text = "$" + (int)((finishlineObj.minutes * 60 + finishlineObj.seconds) * 10);
                TotalCoins += (finishlineObj.minutes * 60 + finishlineObj.seconds) * 10;
                if (playerHealth.fillAmount > 0.75f)
                {
                    finishTXT[4].text = "$" + 500;
                    TotalCoins += 500;
                }
                else if (playerHealth.fillAmount > 0.5f && playerHealth.fillAmount <= 0.75f)
                {
                    finishTXT[4].text = "$" + 400;
                    TotalCoins += 400;
                }
                else if (playerHealth.fillAmount > 0.25f && playerHealth.fillAmount <= 0.5f)
                {
                    finishTXT[4].text = "$" + 300;
                    TotalCoins += 300;
                }
                else if (playerHealth.fillAmount > 0 && playerHealth.fillAmount <= 0.25f)
                {
                    finishTXT[4].text = "$" + 100;
                    TotalCoins += 100;

                }
                if (PlayerPrefs.GetInt("ArrivalLevelID") < 10)
                {
                    finishTXT[5].text = "$ " + AIHealth.totalCrashes * 5 * 20;
                    TotalCoins += AIHealth.totalCrashes * 5 * 20;
                }
                else if (PlayerPrefs.GetInt("ArrivalLevelID") >= 10)
                {
                    finishTXT[5].text = "$" + AIHealth.totalCrashes * 10 * 20;
                    TotalCoins += AIHealth.totalCrashes * 10 * 20;
                }
                finishTXT[6].text = "$" + (int)TotalCoins;
            }
		}


		// Only Arrival and FreeMode credit coins; Checkpoint and Parking show the breakdown
		// without adding to "Tcoins".
		if (playmode == PlayMode.Arrivial) {
			PlayerPrefs.SetInt ("Tcoins",(PlayerPrefs.GetInt("Tcoins")+(int)TotalCoins));
		} else if (playmode == PlayMode.FreeMode) {
			PlayerPrefs.SetInt ("Tcoins",PlayerPrefs.GetInt("Tcoins") + (int)TotalCoins);
		}
		Debug.Log ("Level Completed Call");
	}
}
