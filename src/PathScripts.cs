/*
 * Draws a path in the scene view. OnDrawGizmos gathers every Transform below this object into path
 * in hierarchy order, then joins consecutive points with lines and small wire spheres. The gizmo
 * colour is chosen from the object's name. Start only resets the static spawn flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PathScripts : MonoBehaviour {
    public Transform[] path;

    /// <summary>
    /// Static, so one value is shared by every instance.
    /// </summary>
    public static bool isreadytospawn = false;
    private Vector3 screenCenter;
    // Use this for initialization
    void Start () {
        isreadytospawn = false;
    }

    void OnDrawGizmos()
    {

        // Names other than these three keep whatever colour Gizmos last had.
        if (gameObject.name == "Paths")
        {
            Gizmos.color = Color.red;
        }
     else  if (gameObject.name == "Paths2")
        {
            Gizmos.color = Color.green;
        }
        else if (gameObject.name == "Paths5")
        {
            Gizmos.color = Color.blue;
        }
        Transform[] allpath = transform.GetComponentsInChildren<Transform>();


        // GetComponentsInChildren includes this object's own Transform, so the array is one
        // shorter and that entry is skipped; with no children it is empty and nothing is drawn.
        path = new Transform[allpath.Length-1];
        int index = 0;

        foreach (Transform p in allpath)
        {
            if (p != transform)
            {
                path[index] = p;
                index++;

            }

        }



        


        for (int i =0; i < path.Length;i++)
            {
            Vector3 current = path[i].position;
            // The first point gets no sphere, since spheres mark only the end of each segment.
            if (i>0)
            {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, current);
                Gizmos.DrawWireSphere(current, 0.5f);
            }
        }
      
      
    
     
    }
    // Update is called once per frame
    void Update () {
    }
}
