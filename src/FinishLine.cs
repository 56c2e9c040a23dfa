/*
 * Runs a level's clock and its end-of-level flow. Each frame Update counts the clock down
 * (TimeDown) in timed modes or up (TimeUp) in FreeMode, writing mm:ss and a fast-cycling fraction
 * to two Text fields. When the countdown reaches zero or LevelManager reports a failure, a
 * continue prompt with its own 9-second countdown opens; if that runs out, the failed menu opens.
 * Reaching the trigger, or a call to LevelCompletedMenu, runs OnFinsh, whose coroutine then
 * freezes the player, shows the completed menu, scores stars from the clock, saves records and
 * unlocks the next level in PlayerPrefs, and pauses the game two seconds later. minutes, seconds,
 * timeLeft and playerRigid are shared by all these steps, and ResumeMenu restores what the prompt
 * and failed menu switched off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class FinishLine : MonoBehaviour
{

    /// <summary>
    /// Banner shown on finishing; while it or levelcomptobj is active, the trigger ignores further
    /// contacts and both clocks stop.
    /// </summary>
    public GameObject finishtext;
    public GameObject levelcomptobj;
    public GameObject levelfailedobj;
    /// <summary>
    /// Found by the "Player" tag in Start, which replaces any value set before then; its Rigidbody
    /// is frozen and unfrozen by the menus below.
    /// </summary>
    public Transform playerCar;
    Rigidbody playerRigid;
    public GameObject[] ControllerObj;

    /// <summary>
    /// _text shows minutes:seconds and _text2 shows the cycling fraction after the seconds.
    /// </summary>
    public Text _text, _text2;
    /// <summary>
    /// Current clock value in two parts. seconds stays below 60 except for the single frame on
    /// which TimeUp reaches 60 before rolling it over, and it is what the star rating and saved
    /// records use.
    /// </summary>
    public float seconds;
    public float minutes;
    float milliseconds;
    /// <summary>
    /// Only displayed through besttimeUITXT in timed modes; this class never writes these two
    /// fields.
    /// </summary>
    public float bestMin;
    public float bestSec;
    public int StarCounter;
    public Text besttimeUITXT;
    public GameObject continueMenuObj;
    /// <summary>
    /// Full length of the continue prompt, copied back into timeLeft by ResumeMenu.
    /// </summary>
    float endTime;

    /// <summary>
    /// Seconds the continue prompt stays open. A resume sets it back to endTime, so each prompt
    /// counts down from 9.
    /// </summary>
    float timeLeft = 9;
    // Use this for initialization
    void Start()
    {
        // The scene must contain an object tagged "Player" that has a Rigidbody, or the menus that
        // freeze the car fail.
        playerCar = GameObject.FindGameObjectWithTag("Player").transform;
        playerRigid = playerCar.GetComponent<Rigidbody>();
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {
            besttimeUITXT.text = string.Format("{0:00}:{1:00}", bestMin, bestSec);
        }
        endTime = 9f;
    }


    // Update is called once per frame
    void Update()
    {
        // FreeMode counts elapsed time upward; every other mode counts the remaining time down.
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {
            TimeDown();
        }
        else
        {
            TimeUp();
        }
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {

            besttimeUITXT.text = string.Format("{0:00}:{1:00}", bestMin, bestSec);

            // Time is up once the total reaches zero. The prompt is driven only while timeLeft is
            // above zero; after it runs out, the failed menu already stays open.
            if (minutes * 60 + seconds <= 0f)
            {
                if (timeLeft > 0)
                {
                    ContinueAdsShowMenu();
                    LevelManager.StaticInstance.toHideControllMenu();
                }
            }
            else if (LevelManager.StaticInstance.isLevelFailed)
            {
                ContinueAdsShowMenu();
                LevelManager.StaticInstance.toHideControllMenu();
            }
        }


    }//end of update

    void OnTriggerEnter(Collider other)
    {
        // Either the car's own tag or its collider's tag counts as reaching the line.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "playercollider")
        {
            if (!finishtext.activeSelf && !levelcomptobj.activeSelf)
            {
                // Only Arrival mode, and Parking levels with ID 4 or lower, finish here. Other
                // modes and higher Parking levels do nothing on contact.
                if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
                {
                    // Hides the visible finish marker so it does not show behind the completion
                    // effects.
                    GetComponent<MeshRenderer>().enabled = false;
                    finishtext.SetActive(true);
                    OnFinsh(finishtext);
                }
                else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking && PlayerPrefs.GetInt("ParkingLevelID") <= 4)
                {
                    GetComponent<MeshRenderer>().enabled = false;
                    finishtext.SetActive(true);
                    OnFinsh(finishtext);
                }

                Debug.Log("Finished Call");
            }

        }
    }





    /// <summary>
    /// Called every frame while the clock is expired or the level is failed, so each call advances
    /// the prompt timer by one frame. While LevelManager.iscontinuethemenu is true the prompt is
    /// left untouched. The countdown sprite index is the whole seconds left: 4.7 seconds left shows
    /// countdown[4].
    /// </summary>
    public void ContinueAdsShowMenu()
    {
        if (!LevelManager.StaticInstance.iscontinuethemenu)
        {
            CheckTimeToFinish();
            if (timeLeft <= 0)
            {
                LevelFailedMenu();
                continueMenuObj.SetActive(false);
            }
            else
            {
                continueMenuObj.SetActive(true);
            }
            if (continueMenuObj.activeSelf)
            {
                if (timeLeft < 0)
                {
                    timeLeft = 0;
                }
                LevelManager.StaticInstance.counterImg.sprite = LevelManager.StaticInstance.countdown[(int)timeLeft];
            }
        }
    }
    /// <summary>
    /// Finishes the level when an AI-driven object arrives. Lerp with 0.82 keeps 18% of the AI
    /// car's speed, so 20 m/s drops to 3.6 m/s, and then the usual finish sequence runs with
    /// particleObj as its effect.
    /// </summary>
    public void LevelCompletedMenu(GameObject AIObj, GameObject particleObj)
    {
        finishtext.SetActive(true);
        AIObj.GetComponent<Rigidbody>().velocity = Vector3.Lerp(AIObj.GetComponent<Rigidbody>().velocity, Vector3.zero, 0.82f);
        OnFinsh(particleObj);
    }

    /// <summary>
    /// Repeated calls from the prompt do the work only once, because the failed menu being active
    /// blocks re-entry. The player is stopped and made kinematic, the minimap and controls are
    /// hidden, and all audio is muted.
    /// </summary>
    public void LevelFailedMenu()
    {
        if (!levelfailedobj.activeSelf)
        {
            playerRigid.velocity = Vector3.zero;
            playerRigid.isKinematic = true;
            LevelManager.StaticInstance.MinimapObj.SetActive(false);
            LevelManager.StaticInstance.toHideControllMenu();
            levelfailedobj.SetActive(true);
            AudioListener.volume = 0;
        }

    }


    public void ResumeMenu()
    {
        // Continuing adds 15 seconds to the countdown, gives the next prompt its full time, and
        // undoes the freeze and mute set by the prompt and failed menu and a cancel of the prompt.
        seconds = 15f;
        timeLeft = endTime;
        LevelManager.StaticInstance.iscontinuethemenu = false;
        playerRigid.isKinematic = false;
        LevelManager.StaticInstance.MinimapObj.SetActive(true);
        LevelManager.StaticInstance.toShowHideenControllMenu();
        levelfailedobj.SetActive(false);
        continueMenuObj.SetActive(false);
        // Counts how many times the player has continued, kept on LevelManager.
        LevelManager.StaticInstance.resumercounter += 1;
        AudioListener.volume = 1;
        // CheckTimeToFinish may have set timeScale to 0.
        Time.timeScale = 1;
    }


    /// <summary>
    /// Stops the player at once and starts the effect; ShowMenu decides two seconds later whether
    /// the level really completes.
    /// </summary>
    public void OnFinsh(GameObject particleObj)
    {
        playerRigid.velocity = Vector3.zero;
        particleObj.SetActive(true);
        StartCoroutine(ShowMenu(particleObj));
    }
    /// <summary>
    /// WaitForSeconds runs on scaled time, so the two seconds pass as game time. The kinematic
    /// check skips completion if the car was already frozen, for example by the failed menu opening
    /// during the wait.
    /// </summary>
    IEnumerator ShowMenu(GameObject particleObj)
    {
        yield return new WaitForSeconds(2);
        Debug.Log("Show Menu");
        if (!playerRigid.isKinematic)
        {
            Debug.Log("Show Menu isKinametic");
            SoundController.Static.PlayLevlComptSound();
            playerRigid.isKinematic = true;
            levelcomptobj.SetActive(true);
            finishtext.SetActive(false);
            LevelManager.StaticInstance.MinimapObj.SetActive(false);
            ShowStars();
            // Adds this level's distance to the running total kept across sessions.
            PlayerPrefs.SetFloat("TDistance", PlayerPrefs.GetFloat("TDistance") + LevelManager.StaticInstance.LevelDist);
            LevelManager.StaticInstance.toHideControllMenu();
            LevelManager.StaticInstance.LevelCompleteMenu();
            if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
            {
                ArrivalFinished();
            }

            // showpause is called by name, so renaming it silently stops the pause.
            Invoke("showpause", 2.0f);
            Debug.Log("On Finished");
        }
    }


    /// <summary>
    /// A timeScale of 0 halts physics, scaled timers and Time.deltaTime; ResumeMenu is the place in
    /// this class that sets it back to 1.
    /// </summary>
    public void showpause()
    {
        Time.timeScale = 0;
    }

    public void ArrivalFinished()
    {
        // With no key, this is the first record for the level and both values are stored.
        // Otherwise the larger minutes:seconds pair, the most time left, is kept. Stored 2:10 with
        // a new 2:30 updates only the seconds. A new 3:00 replaces both.
        if (PlayerPrefs.HasKey("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID")))
        {
            if (PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID")) == minutes)
            {
                if (PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID")) != seconds)
                {
                    if (PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID")) < seconds)
                    {
                        PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID"), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID")) < minutes)
            {
                PlayerPrefs.SetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID"), minutes);
                PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID"), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID"), minutes);
            PlayerPrefs.SetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID"), seconds);
        }
    }

    /// <summary>
    /// Same record rule as ArrivalFinished, using Checkpoint keys: a level ID of 3 stores under
    /// "CkPointMinutes3" and "CkPointSeconds3".
    /// </summary>
    public void CheckPointFinished()
    {
        if (PlayerPrefs.HasKey("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID")))
        {
            if (PlayerPrefs.GetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID")) == minutes)
            {
                if (PlayerPrefs.GetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID")) != seconds)
                {
                    if (PlayerPrefs.GetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID")) < seconds)
                    {
                        PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID"), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID")) < minutes)
            {
                PlayerPrefs.SetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID"), minutes);
                PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID"), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("CkPointMinutes" + PlayerPrefs.GetInt("CkPointLevelID"), minutes);
            PlayerPrefs.SetFloat("CkPointSeconds" + PlayerPrefs.GetInt("CkPointLevelID"), seconds);
        }
    }

    /// <summary>
    /// Same record rule again, using Parking keys such as "ParkingMinutes2".
    /// </summary>
    public void ParkingFinished()
    {
        if (PlayerPrefs.HasKey("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID")))
        {
            if (PlayerPrefs.GetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID")) == minutes)
            {
                if (PlayerPrefs.GetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID")) != seconds)
                {
                    if (PlayerPrefs.GetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID")) < seconds)
                    {
                        PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID"), seconds);
                    }
                }
            }
            if (PlayerPrefs.GetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID")) < minutes)
            {
                PlayerPrefs.SetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID"), minutes);
                PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID"), seconds);
            }

        }
        else
        {
            PlayerPrefs.SetFloat("ParkingMinutes" + PlayerPrefs.GetInt("ParkingLevelID"), minutes);
            PlayerPrefs.SetFloat("ParkingSeconds" + PlayerPrefs.GetInt("ParkingLevelID"), seconds);
        }
    }

    /// <summary>
    /// Formats the stored Arrival record, padding values below 10 with a zero. Seconds are floored
    /// but minutes are printed as stored, so 2 and 7.8 give "Best Time       : 02:07". With no
    /// record, PlayerPrefs returns 0 and the result is 00:00.
    /// </summary>
    string ReadBestTime()
    {
        float mins = PlayerPrefs.GetFloat("ArrivalMinutes" + PlayerPrefs.GetInt("ArrivalLevelID"));
        float secs = PlayerPrefs.GetFloat("ArrivalSeconds" + PlayerPrefs.GetInt("ArrivalLevelID"));
        string str1 = mins.ToString();
        string str2 = Mathf.Floor(secs).ToString();
        if (mins < 10)
        {
            str1 = "0" + mins.ToString();
        }
        if (secs < 10)
        {
            str2 = "0" + Mathf.Floor(secs).ToString();
        }
        return "Best Time       : " + str1 + ":" + str2;
    }


    /// <summary>
    /// Formats the live clock the same way: minutes 1 and seconds 9.6 give "CurrentTime : 01:09".
    /// </summary>
    string ReadCurrentTime()
    {
        string str1;
        string str2;

        if (minutes < 10)
        {
            str1 = "0" + minutes.ToString();
        }
        else
        {
            str1 = minutes.ToString();
        }
        if (seconds < 10)
        {
            str2 = "0" + Mathf.FloorToInt(seconds).ToString();
        }
        else
        {
            str2 = Mathf.FloorToInt(seconds).ToString();
        }
        return "CurrentTime : " + str1 + ":" + str2;
    }



    /// <summary>
    /// Counts the prompt down by one frame's time. When it drops below zero it clamps to 0 and
    /// freezes the game; Time.deltaTime is then 0, so later calls leave it at 0.
    /// </summary>
    void CheckTimeToFinish()
    {
        timeLeft -= Time.deltaTime;

        if (timeLeft < 0)
        {

            timeLeft = 0;
            Time.timeScale = 0;
        }
    }




    public void TimeUp()
    {


        // The clock runs only once LevelManager says the race has started, and stops on finishing
        // or while an ad is open.
        if (LevelManager.StaticInstance.isReadytoGo && !finishtext.activeSelf && !levelcomptobj.activeSelf && !LevelManager.StaticInstance.isAdsOpened)
        {
            // The seconds value rolls into the next minute once it reaches 60; the frame that reaches 60 shows 59.
            if (seconds >= 60)
            {
                seconds = 0;
                minutes++;
                _text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));

            }
            else
            {

                seconds += Time.deltaTime;
                _text.text = string.Format("{0:00}:{1:00}", minutes, Mathf.Min((int)seconds, 59));
                _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));
            }
            // milliseconds is display only. It falls from 60 at 500 per second, so it wraps every
            // 0.12 s. Abs hides the small negative value it can reach before the next reset.
            if (milliseconds <= 0)
            {
                milliseconds = 60;
            }
            milliseconds -= Time.deltaTime * 500;
            _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));
        }

    }

    /// <summary>
    /// Counts the remaining time down under the same start, finish and ad conditions as TimeUp.
    /// </summary>
    public void TimeDown()
    {


        if (LevelManager.StaticInstance.isReadytoGo && !finishtext.activeSelf && !levelcomptobj.activeSelf && !LevelManager.StaticInstance.isAdsOpened)
        {
            // At zero seconds a minute is borrowed (1:00 becomes 0:60, shown as 00:59). At 0:00 the
            // timer clamps, and Update then sees the time as expired. The clock shows whole seconds.
            if (seconds <= 0)
            {
                if (minutes > 0)
                {
                    // seconds can be slightly negative here, so adding 60 keeps the overshoot:
                    // -0.02 becomes 59.98 and the next minute starts from there.
                    seconds += 60;
                    minutes--;
                }
                else
                {
                    // Clamping to exactly 0:00 makes Update's total equal zero, which opens the
                    // continue prompt.
                    seconds = 0;
                    minutes = 0;
                }
                _text.text = string.Format("{0:00}:{1:00}", minutes, Mathf.Min((int)seconds, 59));
                _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));

            }
            else
            {

                seconds -= Time.deltaTime;
                // (int) truncates, so 12.9 seconds shows as 12.
                _text.text = string.Format("{0:00}:{1:00}", minutes, (int)seconds);
                _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));
            }



            if (milliseconds <= 0)
            {
                milliseconds = 60;
            }
            milliseconds -= Time.deltaTime * 500;
            _text2.text = string.Format(":{0:00}", Mathf.Abs(milliseconds));

        }

    }


    /// <summary>
    /// Scores the clock total in seconds: 20 or more gives 3 stars, 15 up to 20 gives 2, 10 up to
    /// 15 gives 1, and less than 10 gives 0, so 0:17 earns 2. In timed modes a higher total means
    /// more time was left.
    /// </summary>
    public void ShowStars()
    {

        if (minutes * 60 + seconds >= 20f)
        {
            StarCounter = 3;
        }
        else if (minutes * 60 + seconds >= 15f && minutes * 60 + seconds < 20f)
        {
            StarCounter = 2;
        }
        else if (minutes * 60 + seconds < 15f && minutes * 60 + seconds >= 10f)
        {
            StarCounter = 1;
        }
        else if (minutes * 60 + seconds < 10f)
        {
            StarCounter = 0;
        }

        // Each mode overwrites its own star key for the current level. The next level unlocks only
        // when the one just finished is the newest: ID 2 with LevelNum 3 raises LevelNum to 4,
        // while replaying ID 0 changes nothing. FreeMode saves neither stars nor progress.
        if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
        {
            PlayerPrefs.SetInt("LevelStarAR" + PlayerPrefs.GetInt("ArrivalLevelID"), StarCounter);
            if (PlayerPrefs.GetInt("ArrivalLevelID") + 1 == PlayerPrefs.GetInt("ArrivalLevelNum"))
            {
                PlayerPrefs.SetInt("ArrivalLevelNum", PlayerPrefs.GetInt("ArrivalLevelNum") + 1);
            }
        }
        else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
        {
            PlayerPrefs.SetInt("LevelStarCK" + PlayerPrefs.GetInt("CkPointLevelID"), StarCounter);
            if (PlayerPrefs.GetInt("CkPointLevelID") + 1 == PlayerPrefs.GetInt("CkPointLevelNum"))
            {
                PlayerPrefs.SetInt("CkPointLevelNum", PlayerPrefs.GetInt("CkPointLevelNum") + 1);
            }
        }
        else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
        {
            PlayerPrefs.SetInt("LevelStarPK" + PlayerPrefs.GetInt("ParkingLevelID"), StarCounter);
            if (PlayerPrefs.GetInt("ParkingLevelID") + 1 == PlayerPrefs.GetInt("ParkingLevelNum"))
            {
                PlayerPrefs.SetInt("ParkingLevelNum", PlayerPrefs.GetInt("ParkingLevelNum") + 1);
            }
        }


        // Mutes all audio as part of showing the completed menu.
        AudioListener.volume = 0;
    }
}
