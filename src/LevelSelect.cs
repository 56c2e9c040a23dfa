/*
 * Drives the level-selection page. On Start it picks the menu mode from the stored "Mode" value,
 * marks unlocked level buttons with their earned stars, and writes each stored best time as mm:ss.
 * Button handlers then either store the chosen level index or start an asynchronous load of the
 * "Play2" scene behind a loading panel whose fill image tracks progress. The current mode lives in
 * MainMenu's HomeMode, which both classes read and write, so LoadLevel acts on whichever mode was
 * set last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class LevelSelect : MonoBehaviour {

	public GameObject[] ArrivalLevels;
	[HideInInspector]
	public int unlockedLevels,temp2,temp3;
	public Text[] ArrivalbestTime;
	public GameObject ArrivalLevel;
	public MainMenu mainmenuSR;
	 public DOTweenAnimation[] LevelAnim;
	public GameObject LoadingMenuObj;
	AsyncOperation ao;
	public Image fillImage;
	// Use this for initialization
	void Start () {
		

            // A missing key counts as Arrival mode, so a first launch starts there; any other
            // stored value besides 1 or 4 leaves HomeMode as it was.
            if (PlayerPrefs.GetInt("Mode") == 1 || !PlayerPrefs.HasKey("Mode"))
            {
                mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;

            }
            else if (PlayerPrefs.GetInt("Mode") == 4)
            {
                mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;

            }
        

		unlockedLevels = PlayerPrefs.GetInt("ArrivalLevelNum");

		// Levels below ArrivalLevelNum are treated as unlocked; the loop runs one past them, but
		// the body acts only when i < unlockedLevels, so the last pass does nothing. With a value
		// of 3, entries 0 to 2 are updated; the loop stops at the page's last entry.
		for (int i = 0; i <= unlockedLevels && i < ArrivalLevels.Length; i++)
		{
			if (unlockedLevels > i)
			{
				// For each unlocked level, child 1 is switched on and child 2 off; children 6 to 8
				// are then lit one per stored LevelStarAR count, and a count of 0 or above 3
				// leaves them untouched.
				ArrivalLevels[i].transform.GetChild(1).gameObject.SetActive(true);
				ArrivalLevels[i].transform.GetChild(2).gameObject.SetActive(false);
				if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 3)
				{
					ArrivalLevels[i].transform.GetChild(6).gameObject.SetActive(true);
					ArrivalLevels[i].transform.GetChild(7).gameObject.SetActive(true);
					ArrivalLevels[i].transform.GetChild(8).gameObject.SetActive(true);
					Debug.Log("show Callaa");
				}
				else if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 2)
				{
					ArrivalLevels[i].transform.GetChild(6).gameObject.SetActive(true);
					ArrivalLevels[i].transform.GetChild(7).gameObject.SetActive(true);
					ArrivalLevels[i].transform.GetChild(8).gameObject.SetActive(false);

				}
				else if (PlayerPrefs.GetInt("LevelStarAR" + i.ToString()) == 1)
				{
					ArrivalLevels[i].transform.GetChild(6).gameObject.SetActive(true);
					ArrivalLevels[i].transform.GetChild(7).gameObject.SetActive(false);
					ArrivalLevels[i].transform.GetChild(8).gameObject.SetActive(false);
				}
			}
		}

		for (int a = 0; a < ArrivalbestTime.Length; a++)
		{
			float tempMinutes = PlayerPrefs.GetFloat("ArrivalMinutes" + a.ToString());
			float tempSeconds = PlayerPrefs.GetFloat("ArrivalSeconds" + a.ToString());

			string MinutesToString = tempMinutes.ToString();
			// Seconds are floored but minutes are not, and a value below 10 gets a leading zero,
			// so 3 minutes 7.6 seconds shows as 03:07 and 12 minutes 45.2 seconds as 12:45.
			string SecondsToString = Mathf.Floor(tempSeconds).ToString();

			if (tempMinutes < 10)
			{
				MinutesToString = "0" + tempMinutes.ToString();
			}
			if (tempSeconds < 10)
			{
				SecondsToString = "0" + Mathf.Floor(tempSeconds).ToString();
			}
			ArrivalbestTime[a].text = MinutesToString + ":" + SecondsToString;
		}
	}

	public void ContinueMenu()
	{
		StartCoroutine(LoadAsynchronously("Play2"));
	}
	public void LoadLevel(int id)
	{
		if (mainmenuSR.HomeMode == MainMenu.MenuMode.Arrivial)
		{
			// In Arrival mode only an unlocked id is stored as ArrivalLevelID and no scene loads
			// here; a locked id does nothing.
			if (id < unlockedLevels)
			{
				PlayerPrefs.SetInt("ArrivalLevelID", id);
			}
		}
		else if (mainmenuSR.HomeMode == MainMenu.MenuMode.FreeMode)
		{
			StartCoroutine(LoadAsynchronously("Play2"));
		}


	}



	/// <summary>
	/// Starts the load and shows the loading panel, then yields once per frame, copying the
	/// operation's progress into the fill image until it reports done.
	/// </summary>
	IEnumerator LoadAsynchronously(string levelName)
	{
		ao = SceneManager.LoadSceneAsync(levelName);

		LoadingMenuObj.SetActive(true);


		while (!ao.isDone)
		{

			fillImage.fillAmount = ao.progress;

			yield return null;
		}
	}

	public void LoadLevelGO()
    {
		for (int i= 0;i < LevelAnim.Length;i++)
        {
			LevelAnim[i].DOPlayBackwards();
        }
		StartCoroutine(LoadAsynchronously("Play2"));
	}


	public void ModeSelection(string name)
	{
		if (name == "Arrival")
		{
			
				mainmenuSR.HomeMode = MainMenu.MenuMode.Arrivial;
				PlayerPrefs.SetInt("Mode", 1);
			// Index 0 is replayed for Arrival and index 1 for free mode, with the other reversed,
			// so LevelAnim needs at least two entries.
			LevelAnim[0].DORestart();
			LevelAnim[1].DOPlayBackwards();
			mainmenuSR.ModetoLevelMenu();

		}
		else if (name == "FreeMode")
		{

			mainmenuSR.HomeMode = MainMenu.MenuMode.FreeMode;
				PlayerPrefs.SetInt("Mode", 4);
				ArrivalLevel.SetActive(false);


			LevelAnim[0].DOPlayBackwards();
				LevelAnim[1].DORestart();
				// Free mode hides the level page and loads the play scene at once.
				LoadLevelGO();
			
		
		}
	}
}
