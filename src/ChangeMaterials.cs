using UnityEngine;

/// <summary>
/// Recolours the selected car's material with the colour whose index matches this object's name.
/// </summary>
public class ChangeMaterials : MonoBehaviour {

	public Material[] materials;
	public Color[] newcolor;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void changeCol()
	{
		// An object named "5" applies newcolor[5] to materials[CarID]; names outside "0" to "13"
		// change nothing, owned car or not.
		for (int i = 0; i < 14; i++)
		{				
			if (gameObject.name == i.ToString())
			{
				if (PlayerPrefs.GetInt ("Car" + PlayerPrefs.GetInt("CarID").ToString ()) == 3)
				{
					materials [PlayerPrefs.GetInt ("CarID")].color = newcolor [i];
					continue;
				}
			}
			
			if (gameObject.name == i.ToString())
			{
                materials[PlayerPrefs.GetInt ("CarID")].color = newcolor [i];
            }
		}
	}
}
