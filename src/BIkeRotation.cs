using UnityEngine;

public class BIkeRotation : MonoBehaviour 
{

    public Transform target;

	// Use this for initialization
	void Start () 
	{
        // Needs a scene object named "Point" to orbit around.
        target = GameObject.Find("Point").transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
        // 50 degrees per second around the world up axis, in the negative direction.
        transform.RotateAround(target.position, Vector3.up, -50 * Time.deltaTime); 
	}
}
