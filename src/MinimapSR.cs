using UnityEngine;

public class MinimapSR : MonoBehaviour {
    public Transform playerCar;
    public Transform minimapUIObj;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Keeps the minimap camera at its own height, offset by 50 on both X and Z from the car.
        transform.position = new Vector3(playerCar.position.x + 50, transform.position.y, playerCar.position.z + 50);
        // Turns the UI marker around Z by the car's yaw so it follows the car's heading.
        minimapUIObj.eulerAngles = new Vector3(0, 0, playerCar.eulerAngles.y);
	}
}
