/*
 * Knocks out a prop after a player vehicle hits it: five seconds later it is deactivated, and ten
 * seconds after that it returns to its start position and is reactivated.
 */
using UnityEngine;

public class BrakableItems : MonoBehaviour
{
    private Rigidbody propRigidbody;
    private bool isHit = false;
    Vector3 startPosition;
    // Use this for initialization
    void Start()
    {
        propRigidbody = GetComponent<Rigidbody>();
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        // isHit stays true until Reposition, so further hits during the cycle schedule nothing.
        if (!isHit)
        {
            if (collision.transform.root.tag == "Player")
            {
                Invoke("HideObjects1", 5f);
                isHit = true;
            }
        }

    }

    public void HideObjects1()
    {
        Invoke("Reposition", 10f);
        gameObject.SetActive(false);
    }



    public void Reposition()
    {
        transform.position = startPosition;
        gameObject.SetActive(true);
        isHit = false;
    }
}
