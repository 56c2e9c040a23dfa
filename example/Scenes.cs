// The engine's part for the game's two scenes: Home (build index 0) and Play2 (1), built from the
// real scripts with the fields they read set as the scene files would. Blank placeholder objects
// stand in for the art, the UI and the world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Builds the Home and Play2 scenes in code. Each builder runs when EngineHost loads its scene by
/// name or build index, and starts from an empty Panels list and a fresh canvas.
/// </summary>
public static class Scenes
{
	/// <summary>The open scene's panels and icons: what Player shows when they are active.</summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();
	/// <summary>
	/// The order here is the car index. The showroom cars, the names and the paints follow it, so
	/// Values must list prices in the same order and length.
	/// </summary>
	public static readonly string[] CarNames = { "Patrol", "Interceptor", "Swat Van" };
	/// <summary>
	/// Replaced by Begin for each scene. Fill and Panel parent to it, so neither may run before
	/// Begin.
	/// </summary>
	static Transform canvas;

	public static void Register()
	{
		// The index is what LoadLevel uses: HomeTests expects LoadLevel 1 to open Play2.
		EngineHost.Register("Home", 0, Home);
		EngineHost.Register("Play2", 1, Play2);
	}

	static void Home()
	{
		// Must come first. It empties Panels, which would otherwise still list the previous
		// scene's objects, and it creates the canvas the panels below hang from.
		Begin();
		Transform point = new GameObject("Point").transform;
		Sounds();
		Add<ChatboostAds>("ChatboostAds");
		Add<UnityAdsExample>("UnityAdsExample");
		adMobManager admob = Add<adMobManager>("adMobManager");
		// HomeTests looks for "show play-interstitial" in the ad log, so this ID and that test
		// must change together.
		admob.interAndroidIDPlay = "play-interstitial";
		admob.interAndroidIDGameFinish = "level-interstitial";
		admob.interAndroidIDGameExit = "exit-interstitial";
		Add<InputManager>("InputManager");

		MainMenu menu = Add<MainMenu>("MainMenu");
		// Arrays are set before Fill, which leaves array fields alone.
		menu.homeAnim = Many<DOTweenAnimation>(2, "homeAnim", menu.transform);
		menu.carSelAnim = Many<DOTweenAnimation>(2, "carSelAnim", menu.transform);
		menu.modeSelAnim = Many<DOTweenAnimation>(1, "modeSelAnim", menu.transform);
		menu.levelAnim = Many<DOTweenAnimation>(1, "levelAnim", menu.transform);
		menu.cashStoreAnim = Many<DOTweenAnimation>(1, "cashStoreAnim", menu.transform);
		menu.settingdAnim = Many<DOTweenAnimation>(2, "settingdAnim", menu.transform);
		// musicSource is created by this Fill, so the Play below must follow it. Fields set above
		// keep their values because Fill skips non-null ones.
		Fill(menu);
		// The music source plays on awake, as Unity's audio sources do by default.
		menu.musicSource.Play();
		// Fill made every GameObject field an inactive panel; these are the ones Home opens with.
		Show(menu.MainMenuObj, menu.MusicON, menu.vehicleON, menu.VibrationON, menu.wheelSteerOFF, menu.ArrowSteerON, menu.UnlockAll, menu.spacialofferBtn);

		GameObject showroom = new GameObject("Showroom");
		// The cars are made children of Showroom, so turning this object turns all three.
		showroom.AddComponent<BIkeRotation>();
		CarSelect garage = Add<CarSelect>("CarSelect");
		garage.cars = CarNames.Select(n => Child(n, showroom.transform)).ToArray();
		// Prices by car index. Car 0 costs 0, and GarageTests expects an empty price text for it
		// and "$ 3000" for the Interceptor.
		garage.Values = new[] { 0, 3000, 6000 };
		garage.Names = CarNames;
		garage.CarFeatures = Many<GameObject>(3, "CarFeatures", canvas);
		// CarValue gets its own inactive parent because the garage tests read that parent's active
		// state to tell whether a price is shown.
		garage.CarValue = Add<Text>("CarValue", Panel("PricePanel", canvas).transform);
		garage.powerAnim = Many<DOTweenAnimation>(2, "powerAnim", garage.transform);
		Fill(garage);
		Show(garage.PrevBtn, garage.NextBtn, garage.Select);

		LevelSelect levels = Add<LevelSelect>("LevelSelect");
		levels.mainmenuSR = menu;
		levels.LevelAnim = Many<DOTweenAnimation>(2, "LevelAnim", levels.transform);
		levels.ArrivalLevels = new GameObject[20];
		levels.ArrivalbestTime = new Text[20];
		// Child order is what the level page indexes: 1 is Unlocked, 2 is Locked, 6 to 8 are the
		// stars, and the best-time text added after them is 9. Only Label and Locked start active.
		string[] parts = { "Label", "Unlocked", "Locked", "Part3", "Part4", "Part5", "Star1", "Star2", "Star3" };
		for (int i = 0; i < 20; i++)
		{
			// LevelPageObj comes from Fill(menu), so the level entries can only be built after
			// that call.
			GameObject entry = Child("Level" + (i + 1), menu.LevelPageObj.transform);
			foreach (string part in parts)
				Child(part, entry.transform).SetActive(part == "Label" || part == "Locked");
			levels.ArrivalLevels[i] = entry;
			levels.ArrivalbestTime[i] = Add<Text>("BestTime" + (i + 1), entry.transform);
		}
		Fill(levels);
		Show(levels.ArrivalLevel);

		// Colour buttons named 0 to 13 on the colour list, each painting the selected car.
		Material[] paints = CarNames.Select(n => new Material { name = n + "Paint" }).ToArray();
		// Each index gets its own red value, so no two colours are equal; i = 3 gives (0.23, 0.77,
		// 1) and i = 13 gives (1, 0, 1).
		Color[] colours = Enumerable.Range(0, 14).Select(i => new Color(i / 13f, 1 - i / 13f, i % 2)).ToArray();
		for (int i = 0; i < 14; i++)
		{
			ChangeMaterials button = Add<ChangeMaterials>(i.ToString(), menu.colorListObj.transform);
			// All fourteen buttons share one paints array, so a change made through any button
			// shows on the same three materials.
			button.materials = paints;
			button.newcolor = colours;
		}

		// The garage camera's rig sits on the turning point, so its camera circles the car.
		CameraController rig = Add<CameraController>("CameraRig");
		rig.target = point;
		// The field is private, so it is set by reflection. If CameraController renames it,
		// GetField returns null and this line throws.
		typeof(CameraController).GetField("_lerpRate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rig, 0.1f);
		// The rig sits at the origin, so the camera is √(2² + 6²) ≈ 6.32 from it; the drag test
		// expects that distance to stay the same as it turns.
		Add<Camera>("GarageCamera", rig.transform).transform.localPosition = new Vector3(0, 2, -6);
	}

	static void Play2()
	{
		Begin();
		Sounds();
		Add<ChatboostAds>("ChatboostAds");
		GameObject[] cars = new GameObject[3];
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = new GameObject("PlayerCar" + i) { tag = "Player" };
			cars[i].AddComponent<Rigidbody>();
			cars[i].AddComponent<Collider>();
			cars[i].AddComponent<RCC_CarControllerV3>();
		}
		AIHealth health = Add<AIHealth>("AIHealth");
		Fill(health);
		GameObject[] rivals = Enumerable.Range(0, 5).Select(Rival).ToArray();

		FinishLine finish = Add<FinishLine>("Finish");
		finish.gameObject.AddComponent<MeshRenderer>();
		finish.gameObject.AddComponent<Collider>();
		finish.transform.position = new Vector3(0, 0, 400);

		LevelManager level = Add<LevelManager>("LevelManager");
		level.AllCars = cars;
		level.AIChiefCars = rivals;
		level.AIHealthObj = health;
		level.finishlineObj = finish;
		level.cameraObj = Add<RCC_Camera>("RCCCamera").transform;
		level.cameraControllerObj = Add<RCC_CameraOrbit>("RCCCameraOrbit").transform;
		level.cameraControllerObj.GetComponent<RCC_CameraOrbit>().enabled = false;
		level.playerHealth = Add<Image>("playerHealth", Panel("HealthBar", canvas).transform);
		Show(level.playerHealth.transform.parent.gameObject);
		level.countdown = Enumerable.Range(0, 10).Select(i => Blank("Countdown" + i)).ToArray();
		level.pauseAnim = Many<DOTweenAnimation>(2, "pauseAnim", level.transform);
		level.Controller = Many<GameObject>(2, "Controller", canvas);
		Fill(level);
		Show(level.Controller);
		Show(level.MusicON, level.vehicleON, level.besttimeUI, level.MinimapObj);
		// levcomptObj exists only after Fill(level), so everything placed on the completion panel
		// comes after that call.
		Transform complete = level.levcomptObj.transform;
		level.AllStars = Many<GameObject>(3, "Star", complete);
		level.Jobsdone = Many<GameObject>(3, "Jobsdone", complete);
		level.jobdoneTXTObj = Many<Text>(3, "JobDoneText", complete);
		foreach (Text t in level.jobdoneTXTObj)
			t.gameObject.SetActive(false);
		string[] rewards = { "TimeText", "HealthText", "CrashText", "TimeCoins", "HealthCoins", "CrashCoins", "TotalCoins" };
		level.finishTXT = rewards.Select(n => Add<Text>(n, complete)).ToArray();
		// The button is active itself, but once it is moved under the completion panel it shows
		// only when that panel does.
		level.dbrewardBtn.transform.parent = complete;
		Show(level.dbrewardBtn);
		level.carAIZone1 = new[] { World("TrafficZone0", new Vector3(0, 0, 150)), World("TrafficZone1", new Vector3(0, 0, 900)) };
		level.roadblocks = Worlds(10, "Roadblock");
		level.destblocks = Worlds(10, "Destblock");
		level.AllWayPoints = Worlds(20, "WayPoints");
		level.AllBrakeZones = Worlds(20, "BrakeZones");
		level.ArrivalLevels = Worlds(20, "ArrivalLevel");
		level.PlayerPosArrival = new Transform[20];
		level.AICarSTPosArrival = new Transform[20];
		for (int i = 0; i < 20; i++)
		{
			// Levels are spaced 50 apart on x. Level 3 has its end at (150, 0, 400), PlayerPos3 at
			// (150, 0, 0) and AICarPos3 at (150, 0, 20).
			level.ArrivalLevels[i].transform.position = new Vector3(i * 50, 0, 400);
			level.PlayerPosArrival[i] = World("PlayerPos" + i, new Vector3(i * 50, 0, 0)).transform;
			level.AICarSTPosArrival[i] = World("AICarPos" + i, new Vector3(i * 50, 0, 20)).transform;
			World("AICarPos" + i + "a", new Vector3(i * 50 - 4, 0, 20)).transform.parent = level.AICarSTPosArrival[i];
			World("AICarPos" + i + "b", new Vector3(i * 50 + 4, 0, 30)).transform.parent = level.AICarSTPosArrival[i];
		}

		// These are the level's own objects, filled above. Setting them before Fill(finish) makes
		// the finish line share them; Fill would otherwise give it fresh blank panels.
		finish.levelcomptobj = level.levcomptObj;
		finish.levelfailedobj = level.levFailedObj;
		finish.continueMenuObj = level.continueMenuObj;
		finish.ControllerObj = level.Controller;
		// Each level's time: one minute.
		finish.minutes = 1;
		Fill(finish);

		// Checkpoint and Parking routes: gate 0 of each route shows first.
		CheckPointManger checkPoints = Add<CheckPointManger>("CheckPoints");
		checkPoints.checkPointBG = Panel("checkPointBG", canvas);
		Show(checkPoints.checkPointBG);
		for (int i = 0; i < 8; i++)
			Child("Marker" + i, checkPoints.checkPointBG.transform);
		checkPoints.checkpoints = new GameObject[11];
		for (int r = 0; r < checkPoints.checkpoints.Length; r++)
		{
			GameObject route = Child("Route" + r, checkPoints.transform);
			route.SetActive(false);
			checkPoints.checkpoints[r] = route;
			// Gate g sits at z = 100·(g + 1), that is at 100, 200 and 300. Only gate 0's renderer,
			// minimap item and arrow start enabled.
			for (int g = 0; g < 3; g++)
			{
				CheckPointSR gate = Add<CheckPointSR>("Route" + r + "Gate" + g, route.transform);
				gate.checkpointNo = g;
				gate.transform.position = new Vector3(0, 0, 100 * (g + 1));
				gate.gameObject.AddComponent<Collider>();
				gate.gameObject.AddComponent<MeshRenderer>().enabled = g == 0;
				gate.gameObject.AddComponent<bl_MiniMapItem>().enabled = g == 0;
				Add<MeshRenderer>("Arrow", gate.transform).enabled = g == 0;
			}
		}

		World("Barrel", new Vector3(3, 0, 30)).AddComponent<BrakableItems>().gameObject.AddComponent<Rigidbody>();
		// Each player car carries its own minimap camera, so the chosen car's is the active one.
		foreach (GameObject car in cars)
		{
			MinimapSR minimap = Add<MinimapSR>("MinimapCamera", car.transform);
			minimap.transform.position = new Vector3(50, 100, 50);
			minimap.playerCar = car.transform;
			// playerCar is set first because Fill would otherwise fill this Transform field with a
			// blank child.
			Fill(minimap);
		}
		PathScripts paths = Add<PathScripts>("Paths");
		for (int i = 0; i < 4; i++)
			World("PathPoint" + i, new Vector3(0, 0, i * 50)).transform.parent = paths.transform;
		World("PoliceLight", Vector3.zero).SetActive(false);
	}

	// A rival car: controller, body, minimap marker, hit handler with its health bar and four
	// wheels that follow their WheelColliders.
	static GameObject Rival(int index)
	{
		GameObject car = World("RivalCar" + index, Vector3.zero);
		car.AddComponent<RCC_AICarController>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<bl_MiniMapItem>();
		AIHit hit = car.AddComponent<AIHit>();
		hit.healthBar = Child("HealthBar" + index, car.transform);
		hit.value = 4;
		for (int w = 0; w < 4; w++)
		{
			// w % 2 picks the side and w < 2 the axle. Wheels 0 and 1 sit in front at z 1.3 and
			// wheels 2 and 3 behind at −1.3, with even w on the left at x −0.8.
			Vector3 at = new Vector3(w % 2 == 0 ? -0.8f : 0.8f, 0.5f, w < 2 ? 1.3f : -1.3f);
			WheelCollider collider = Add<WheelCollider>("WheelCollider" + w, car.transform);
			collider.transform.localPosition = at;
			collider.radius = 0.4f;
			collider.suspensionDistance = 0.2f;
			AIWheelScript wheel = Add<AIWheelScript>("Wheel" + w, car.transform);
			wheel.transform.localPosition = at;
			wheel.myWheelCollider = collider;
		}
		car.SetActive(false);
		return car;
	}

	static void Begin()
	{
		Panels.Clear();
		canvas = new GameObject("Canvas").transform;
	}

	static void Sounds()
	{
		Fill(Add<SoundController>("SoundController"));
	}

	// Fills each unset engine field of a script with a blank placeholder named after the field:
	// panels and icons (inactive) and texts and images on the canvas, the rest on the script's
	// own object. Arrays and the game's own scripts are set by hand.
	static void Fill(Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Only fields the inspector would show are filled: public or [SerializeField], and not
			// [HideInInspector]. A field already set keeps its value, so anything assigned by hand
			// must come before the call.
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(script) != null)
				continue;
			Type type = f.FieldType;
			if (type == typeof(GameObject))
				f.SetValue(script, Panel(f.Name, canvas));
			else if (type == typeof(Text) || type == typeof(Image))
				f.SetValue(script, Add(type, f.Name, canvas));
			else if (type == typeof(Transform))
				f.SetValue(script, Child(f.Name, script.transform).transform);
			else if (type == typeof(Sprite))
				f.SetValue(script, Blank(f.Name));
			else if (type == typeof(AudioSource) || type == typeof(Camera) || type == typeof(DOTweenAnimation))
				f.SetValue(script, Add(type, f.Name, script.transform));
		}
	}

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return (T)Add(typeof(T), name, parent);
	}

	static Component Add(Type type, string name, Transform parent)
	{
		return Child(name, parent).AddComponent(type);
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Panel(string name, Transform parent)
	{
		GameObject panel = Child(name, parent);
		panel.SetActive(false);
		Panels.Add(panel);
		return panel;
	}

	static GameObject World(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	// Inactive world objects, as many as the scripts index.
	static GameObject[] Worlds(int count, string name)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = World(name + i, Vector3.zero);
			all[i].SetActive(false);
		}
		return all;
	}

	static T[] Many<T>(int count, string name, Transform parent) where T : class
	{
		T[] all = new T[count];
		for (int i = 0; i < count; i++)
			all[i] = typeof(T) == typeof(GameObject) ? Panel(name + (i + 1), parent) as T : Add(typeof(T), name + (i + 1), parent) as T;
		return all;
	}

	static Sprite Blank(string name)
	{
		// A 1×1 texture with the pivot at its centre.
		Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static void Show(params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			go.SetActive(true);
	}
}
