/*
 * Marks a checkpoint as passed when the player enters it and reveals the next one in the same
 * level group, so checkpoints must be taken in order. Checkpoint numbers follow sibling order
 * under the group: each checkpoint needs sibling checkpointNo - 1 to be checked and then shows
 * sibling checkpointNo + 1. The manager on the root object supplies the groups and the HUD, and
 * receives the all-checked flag when the last sibling is passed.
 */
using UnityEngine;
using DG.Tweening;

public class CheckPointSR : MonoBehaviour
{
    public int checkpointNo;
    public bool ischecked;
    public CheckPointManger checkptmanager;
    // Use this for initialization
    void Start()
    {
        // The manager must sit on the root of this checkpoint's hierarchy.
        checkptmanager = transform.root.GetComponent<CheckPointManger>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Colliders with any tag other than Player or playercollider are ignored.
        if (other.tag == "Player" || other.tag == "playercollider")
        {
            if (checkpointNo > 0)
            {
                if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
                {
                    // A later checkpoint counts only once the previous sibling is checked, so
                    // driving through it out of order does nothing.
                    if (this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo - 1).GetComponent<CheckPointSR>().ischecked)
                    {
                        // The sound plays only on the first pass; re-entering repeats the hide
                        // steps silently.
                        if (!this.ischecked)
                        {
                            SoundController.Static.playOnCheckPointSound();
                        }
                        this.ischecked = true;
                        transform.GetComponent<MeshRenderer>().enabled = false;
                        transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                        // HUD markers are offset by 5 among checkPointBG's children, so checkpoint
                        // 2 hides child 7.
                        if (this.checkptmanager.checkPointBG.transform.GetChild(checkpointNo + 5) != null)
                        {
                            this.checkptmanager.checkPointBG.transform.GetChild(checkpointNo + 5).gameObject.SetActive(false);
                        }

                        // The last sibling has index childCount - 1: with four checkpoints,
                        // passing number 3 sets the manager's all-checked flag.
                        if (this.checkpointNo == this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.childCount - 1)      // final child count
                        {
                            this.checkptmanager.isAllCheckPTchecked = true;
                        }
                        // Any earlier checkpoint turns on the next one's mesh, its child mesh and
                        // its minimap marker.
                        if (this.checkpointNo < this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.childCount - 1)
                        {
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<MeshRenderer>().enabled = true;
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<bl_MiniMapItem>().enabled = true;
                        }
                    }
                }
                if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
                {
                    // Parking mode keeps the same order rule but plays no sound, leaves the HUD
                    // alone and also disables this checkpoint's own minimap marker.
                    if (this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo - 1).GetComponent<CheckPointSR>().ischecked)
                    {
                        this.ischecked = true;
                        transform.GetComponent<MeshRenderer>().enabled = false;
                        transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                        transform.GetComponent<bl_MiniMapItem>().enabled = false;

                        if (this.checkpointNo == this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.childCount - 1)      // final child count
                        {
                            this.checkptmanager.isAllCheckPTchecked = true;
                        }
                        if (this.checkpointNo < this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.childCount - 1)
                        {
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<MeshRenderer>().enabled = true;
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                            this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<bl_MiniMapItem>().enabled = true;
                        }
                    }
                }
            }
            else
            {
                // Checkpoint 0 has no predecessor, so it counts on its first entry and reveals
                // checkpoint 1 in whichever mode is active.
                if (!this.ischecked)
                {
                    SoundController.Static.playOnCheckPointSound();
                    this.ischecked = true;
                    transform.GetComponent<MeshRenderer>().enabled = false;
                    transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    if (this.checkptmanager.checkPointBG.transform.GetChild(checkpointNo + 5) != null)
                    {
                        this.checkptmanager.checkPointBG.transform.GetChild(checkpointNo + 5).gameObject.SetActive(false);
                    }
                    if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
                    {
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<MeshRenderer>().enabled = true;
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<bl_MiniMapItem>().enabled = true;
                    }     
                    if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
                    {
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<MeshRenderer>().enabled = true;
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                        this.checkptmanager.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].transform.GetChild(this.checkpointNo + 1).GetComponent<bl_MiniMapItem>().enabled = true;            
                    }
                }
            }
        }
    }
}
