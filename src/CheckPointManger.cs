using UnityEngine;

/// <summary>
/// Shows the checkpoint group for the current level in Checkpoint or Parking mode, and holds the
/// flag CheckPointSR sets once the last checkpoint is passed.
/// </summary>
public class CheckPointManger : MonoBehaviour
{
    public GameObject[] checkpoints;
    public RCC_CarControllerV3 playrcar;
    public GameObject checkPointBG;
    public bool isAllCheckPTchecked;
    // Use this for initialization
    void Start()
    {
        playrcar = FindObjectOfType<RCC_CarControllerV3>();
        if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Checkpoint)
        {
            // The level ID picks the group: CkPointLevelID 2 activates checkpoints[2]; other modes
            // activate none.
            this.checkpoints[PlayerPrefs.GetInt("CkPointLevelID")].SetActive(true);
        }
        else if (LevelManager.StaticInstance.playmode == LevelManager.PlayMode.Parking)
        {
            this.checkpoints[PlayerPrefs.GetInt("ParkingLevelID")].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
