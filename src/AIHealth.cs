/*
 * Wears down an AI car's health bar by shrinking its X scale on each call, and once the bar is
 * empty it wrecks the car by moving the shared particle object onto it and raising the static
 * crash count. If that car was the last active AI car, the level is completed and the next level
 * of the current mode is unlocked. Otherwise a slow-motion pause runs while a coroutine hides the
 * car and restores normal time.
 */
using UnityEngine;
using System.Collections;

public class AIHealth : MonoBehaviour {

    public GameObject particleObj;
    /// <summary>
    /// Static, so one count is shared by every instance; each Start resets it to zero.
    /// </summary>
    public static int totalCrashes;

    void Start()
    {
        totalCrashes = 0;
    }

    void Update()
    {

    }

    public void setHealthBar(float value, GameObject healthObj)
    {
        // Free mode ignores damage entirely.
        if (LevelManager.StaticInstance.playmode != LevelManager.PlayMode.FreeMode)
        {
            if (healthObj.transform.localScale.x > 0f)
            {
                // Each call removes 1/value of a full bar, so value 10 takes a bar from 1 to 0 in
                // ten calls; value 0 gives infinity and the step is skipped.
                float scaleStep = 1f / value;
                if (!float.IsInfinity(scaleStep))
                    healthObj.transform.localScale -= new Vector3(scaleStep, 0f, 0f);
            }
            // A wrecked car carries the particle until it is hidden, so hits on it during the
            // slow-motion delay do not wreck it again.
            else if (particleObj.transform.parent != healthObj.transform.root)
            {
                // Sets the bar to exactly zero while keeping its Y and Z scale.
                healthObj.transform.localScale = new Vector3(0f, healthObj.transform.localScale.y, healthObj.transform.localScale.z);
                particleObj.transform.position = healthObj.transform.root.position;
                particleObj.transform.parent = healthObj.transform.root;
                totalCrashes++;
                // FindObjectsOfType returns only active objects, and the car just wrecked is still
                // active here, so a count below 2 means it was the last AI car left.
                if (FindObjectsOfType<RCC_AICarController>().Length < 2)
                {
                    LevelManager.StaticInstance.isLevelComplete = true;
                    LevelManager.StaticInstance.finishlineObj.LevelCompletedMenu(healthObj.transform.root.gameObject, particleObj);
                    if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Arrivial)
                    {
                        // Unlocks the next level only when the newest unlocked one is being
                        // played: with LevelID 2 and LevelNum 3 the number becomes 4, while
                        // replaying level 0 changes nothing.
                        if ((PlayerPrefs.GetInt("ArrivalLevelID") + 1) == PlayerPrefs.GetInt("ArrivalLevelNum"))
                            PlayerPrefs.SetInt("ArrivalLevelNum", PlayerPrefs.GetInt("ArrivalLevelNum") + 1);
                    }
                    else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
                    {
                        if ((PlayerPrefs.GetInt("CkPointLevelID") + 1) == PlayerPrefs.GetInt("CkPointLevelNum"))
                            PlayerPrefs.SetInt("CkPointLevelNum", PlayerPrefs.GetInt("CkPointLevelNum") + 1);
                    }
                    else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
                    {
                        if ((PlayerPrefs.GetInt("ParkingLevelID") + 1) == PlayerPrefs.GetInt("ParkingLevelNum"))
                        {
                            PlayerPrefs.SetInt("ParkingLevelNum", PlayerPrefs.GetInt("ParkingLevelNum") + 1);
                        }
                    }
                }
                else
                {
                    particleObj.SetActive(true);
                    // WaitForSeconds runs on scaled time, so with timeScale at 0.07 the 0.4 second
                    // delay lasts about 5.7 real seconds.
                    StartCoroutine(HideAICars(healthObj, 0.4f));
                    Time.timeScale = 0.07f;
                }
            }
        }
    }
	public Camera mainCamobj;
    IEnumerator HideAICars(GameObject healthObj, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Deactivating the car removes it from later FindObjectsOfType counts.
        healthObj.transform.root.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        healthObj.transform.root.gameObject.SetActive(false);
        particleObj.SetActive(false);
        Time.timeScale = 1f;
    }
}
