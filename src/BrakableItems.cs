using UnityEngine;

/// <summary>
/// When the player hits this prop, it vanishes 5 s later and comes back at its start position 10 s
/// after that.
/// </summary>
public class BrakableItems : MonoBehaviour
{
    private Rigidbody carObj;
    private bool iscolling = false;
    Vector3 carPosition;
    // Use this for initialization
    void Start()
    {
        carObj = GetComponent<Rigidbody>();
        // Only the position is stored, so the prop returns with whatever rotation it had.
        carPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        // The flag stops repeated hits from queueing more Invokes before the prop resets.
        if (!iscolling)
        {
            if (collision.transform.root.tag == "Player")
            {
                Invoke("HideObjects1", 5f);
                iscolling = true;
            }
        }

    }

    public void HideObjects1()
    {
        // Reposition is scheduled here because it is the step that reactivates the object.
        Invoke("Reposition", 10f);
        gameObject.SetActive(false);
    }



    public void Reposition()
    {
        transform.position = carPosition;
        gameObject.SetActive(true);
        iscolling = false;
    }
}
