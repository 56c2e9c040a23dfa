/*
 * Drives a wheel mesh from its WheelCollider each frame by spinning it with the collider's rpm,
 * turning it to the steer angle and placing it where the suspension holds the wheel.
 */
using UnityEngine;

public class AIWheelScript : MonoBehaviour {

    public WheelCollider myWheelCollider;

    void Start()
    {
    
    }

    void Update()
    {

            if (!float.IsNaN(transform.eulerAngles.x)&& !float.IsNaN(transform.eulerAngles.y)&& !float.IsNaN(transform.eulerAngles.z))
            {
                // rpm/60 gives turns per second: 120 rpm at 0.02 s per frame turns 2 × 360 × 0.02
                // = 14.4 degrees.
                transform.Rotate(
                (myWheelCollider.rpm / 60) * 360 * Time.deltaTime, 0, 0);
            }
            float localAng = myWheelCollider.steerAngle - transform.localEulerAngles.z;
        if (!float.IsNaN(transform.eulerAngles.x)&& !float.IsNaN(transform.eulerAngles.y)&& !float.IsNaN(transform.eulerAngles.z)&& !float.IsNaN(localAng))
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, localAng, transform.localEulerAngles.z);
        }
            RaycastHit hit;   
                Vector3 position;
                // On a ground hit within reach the wheel centre sits one radius above it;
                // otherwise it hangs at full suspension extension.
                if (Physics.Raycast(myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit,
                 myWheelCollider.radius + myWheelCollider.suspensionDistance))
                {
                    position = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
                }
                else
                {
                    position = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
                }
        if (!float.IsNaN(position.x) && !float.IsNaN(position.y) && !float.IsNaN(position.z))
        {
            transform.position = position;
        }        
    }
}
