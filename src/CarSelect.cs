/*
 * Runs the car showroom menu, keeping its state in PlayerPrefs: "CarID" holds the car on show,
 * "Car" plus an index equal to 3 marks a car as owned, and "Tcoins" holds the coin balance. Start
 * shows the saved car, and NextCar and PrevCar step the index and refresh the same model, price,
 * name, feature panel and Buy button. BuyCar spends coins to mark a car owned, SelectCar passes an
 * owned car on to the MainMenu, and ModeSelection either opens the level menu or loads the
 * free-mode scene with a progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class CarSelect : MonoBehaviour 
{
	/// <summary>
	/// cars, Values, Names and CarFeatures are all indexed by the same ID, so each must hold an
	/// entry for every car index.
	/// </summary>
	public GameObject[] cars;
	public Transform point;
	public Transform point2;
	public int[] Values;
	public string[] Names;	
	public GameObject[] CarFeatures;

	public GameObject Lock;
	public GameObject Buy;
	public GameObject Select;

	public GameObject PrevBtn;
	public GameObject NextBtn;

	/// <summary>
	/// Index of the car on show; saved to PlayerPrefs "CarID" whenever it changes.
	/// </summary>
	int ID;

	public Text TotalScore;
    public Text TotalScore2;
    public Text CarValue;
    public Text playerName;

    public GameObject CarSelectObj;
    public GameObject LevelPgObj;
    public MainMenu gamemanagerObj;
    public GameObject LoadingMenuObj;
    public DOTweenAnimation[] powerAnim;
    public DOTweenAnimation preanim;
    public DOTweenAnimation nextanim;

    AsyncOperation ao;
    public Image fillImage;
    GameObject tempG;

    public GameObject[] respawns;

	// Use this for initialization
	void Start () 
	{
        gamemanagerObj = FindObjectOfType<MainMenu>();


        if (PlayerPrefs.GetInt ("FirstRun") != 3)
        {
            PlayerPrefs.SetInt ("Car0", 3);
            PlayerPrefs.SetInt ("FirstRun", 3);
        }
        // Car0 is marked owned on every Start, so the first car can always be selected.
        PlayerPrefs.SetInt ("Car0", 3);

        // The saved CarID picks the car shown on opening; Prev or Next is hidden when that index
        // sits at either end of the list.
        ID = PlayerPrefs.GetInt ("CarID");

        if (ID == 0)
            PrevBtn.SetActive (false);

		if (ID == cars.Length-1)
			NextBtn.SetActive (false);
		
		for (int i = 0; i < cars.Length; i++) 
		{
			cars[i].SetActive (false);
		}
        // Puts the car at ground height y = 0 before showing it, keeping its X and Z.
        cars[ID].transform.position = new Vector3(cars[ID].transform.position.x, 0, cars[ID].transform.position.z);
		cars [ID].SetActive (true);

        TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();

		// The price tag is shown only for cars not yet owned; an owned car gets an empty, hidden
		// price.
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
        {
			CarValue.text = string.Empty;
			CarValue.transform.parent.gameObject.SetActive (false);
		}
		else
		{
			CarValue.text = "$ " + Values [ID].ToString ();
			CarValue.transform.parent.gameObject.SetActive (true);
		}


		playerName.text = string.Empty + Names [ID];

		for (int i = 0; i < CarFeatures.Length; i++) 
		{
			CarFeatures[i].SetActive(false); 
		}

		CarFeatures [ID].SetActive (true);

		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
        {
			Buy.SetActive (false);
		}
		else
		{
			Buy.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Coin texts are refreshed every frame, so a balance changed elsewhere shows up without a
		// call from here.
		TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();
        TotalScore2.text = PlayerPrefs.GetInt("Tcoins").ToString();
    }

	public void NextCar()
	{
		// Reaching the last car leaves Next visible; the following press falls into the else
		// branch and hides it. PrevCar behaves the same way at index 0.
		if (ID < cars.Length-1)
		{
			ID++;
			if (PrevBtn.activeSelf == false)
			{
				PrevBtn.SetActive (true);
				// Replays the button's tween from the start as it reappears.
				preanim.DORestart (false);
			}
           
			// Saves the browsed index straight away, so it persists even if SelectCar is never
			// pressed.
			PlayerPrefs.SetInt ("CarID", ID);			
				for (int i = 0; i < cars.Length; i++) 
				{
					cars[i].SetActive (false);
				}
            cars[ID].transform.position = new Vector3(cars[ID].transform.position.x, 0, cars[ID].transform.position.z);
                cars[ID].SetActive (true);

            if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
            {
                Buy.SetActive(false);
            }
            else
            {
                Buy.SetActive(true);
            }

            if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
            {
                CarValue.text = string.Empty;
                CarValue.transform.parent.gameObject.SetActive (false);
			}
			else
			{
				CarValue.text = "$ " + Values [ID].ToString ();
				CarValue.transform.parent.gameObject.SetActive (true);
			}

			playerName.text = string.Empty + Names [ID];

				for (int i = 0; i < CarFeatures.Length; i++) 
				{
					CarFeatures[i].SetActive(false); 
				}

				CarFeatures [ID].SetActive (true);
		}
		else
			NextBtn.SetActive (false);
	}

	public void PrevCar()
	{
		if (ID > 0)
		{
			ID--;
			if (NextBtn.activeSelf == false)
			{
				NextBtn.SetActive (true);
				nextanim.DORestart (false);
			}
            
            PlayerPrefs.SetInt ("CarID", ID);
				for (int i = 0; i < cars.Length; i++) 
				{
					cars[i].SetActive (false);
				}
            cars[ID].transform.position = new Vector3(cars[ID].transform.position.x, 0, cars[ID].transform.position.z);
                cars[ID].SetActive (true);

            if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
            {
                Buy.SetActive(false);
            }
            else
            {
                Buy.SetActive(true);
            }

            if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
            {
                CarValue.text = string.Empty;
                CarValue.transform.parent.gameObject.SetActive (false);
			}
			else
			{
				CarValue.text = "$ " + Values [ID].ToString ();
				CarValue.transform.parent.gameObject.SetActive (true);
			}

			playerName.text = string.Empty + Names [ID];

				for (int i = 0; i < CarFeatures.Length; i++) 
				{
					CarFeatures[i].SetActive(false); 
				}

				CarFeatures [ID].SetActive (true);
		}
		else
			PrevBtn.SetActive (false);
	}

	public void showPowerOnStart()
	{
		for (int i = 0; i < powerAnim.Length; i++)
		{
			powerAnim [i].gameObject.SetActive (false);
		}
	}

    /// <summary>
    /// Only an owned car is passed on to the mode menu; pressing Select on a locked car does
    /// nothing.
    /// </summary>
    public void SelectCar()
    {
        if (PlayerPrefs.GetInt("Car" + ID.ToString()) == 3)
        {
            PlayerPrefs.SetInt("CarID", ID);
            gamemanagerObj.SeltoModeMenu();
        }
    }

    public void BuyCar()
    {
        // A price equal to the balance is enough: price 500 with 800 coins marks the car owned and
        // leaves 300, while price 900 opens the cash store instead.
        if (Values[ID] <= PlayerPrefs.GetInt("Tcoins"))
        {
            PlayerPrefs.SetInt ("Car" + ID.ToString (), 3);
            PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") - Values[ID]);
          
            Buy.SetActive (false);

            TotalScore.text = PlayerPrefs.GetInt ("Tcoins").ToString ();


            if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3)
            {
                CarValue.text = string.Empty;
                CarValue.transform.parent.gameObject.SetActive (false);
            }
            else
            {
                CarValue.text = "$ " + Values [ID].ToString ();
                CarValue.transform.parent.gameObject.SetActive (true);
            }

        }
        else
        {
            gamemanagerObj.CashStoreShow ();
          
        }
    }  

    /// <summary>
    /// Writes load progress into the fill image each frame until the scene finishes loading.
    /// </summary>
    IEnumerator LoadAsynchronously(string levelName)
    {
        ao = SceneManager.LoadSceneAsync(levelName);
        LoadingMenuObj.SetActive(true);
        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            yield return null;
        }
    }


    public void ModeSelection(string name)
    {
        // "Arrival" stores mode 1 and opens the level menu; "FreeMode" stores mode 4 and loads
        // scene Play2 directly; any other name does nothing.
        if (name.Equals("Arrival"))
        {
            gamemanagerObj.HomeMode = MainMenu.MenuMode.Arrivial;
            PlayerPrefs.SetInt("Mode", 1);
            gamemanagerObj.ModetoLevelMenu();
        }
        else if (name.Equals("FreeMode"))
        {
            gamemanagerObj.HomeMode = MainMenu.MenuMode.FreeMode;
            PlayerPrefs.SetInt("Mode", 4);

            StartCoroutine(LoadAsynchronously("Play2"));
        }
    }
}
