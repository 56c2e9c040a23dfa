// The player's side of the example: a launch, one action a line (a button, a key, a mouse drag,
// frames, the car entering a trigger, running into something or driving) and what the player
// then sees.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
	/// <summary>A new launch: Home is loaded and has run its first frames.</summary>
	public static void Launch(string signedInAs, bool keepPrefs = false)
	{
		EngineHost.Reset(keepPrefs);
		Scenes.Register();
		EngineHost.PlayerName = signedInAs;
		EngineHost.Load("Home");
		Frames();
	}

	/// <summary>
	/// One action: "Component.Method [arg]" clicks that handler on the scene's active component of
	/// that type (a name as the argument of a handler without one picks the object holding it),
	/// "key Escape", "drag X Y", "wait S", "enter NAME", "hit NAME" or "drive V".
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		GameObject car = GameObject.FindGameObjectWithTag("Player");
		switch (words[0])
		{
			case "wait":
				EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			case "key":
				EngineHost.ReleaseKey(Enum.Parse<KeyCode>(arg));
				break;
			case "drag":
				string[] by = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				EngineHost.Drag(float.Parse(by[0], CultureInfo.InvariantCulture), float.Parse(by[1], CultureInfo.InvariantCulture));
				break;
			case "enter":
				There(arg).SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
				break;
			case "hit":
				There(arg).SendMessage("OnCollisionEnter", new Collision(car.transform));
				break;
			case "drive":
				car.GetComponent<Rigidbody>().velocity = car.transform.forward * float.Parse(arg, CultureInfo.InvariantCulture);
				break;
			default:
				Click(words[0], arg);
				break;
		}
		Frames();
	}

	static void Click(string handler, string arg)
	{
		string[] parts = handler.Split('.');
		Type type = typeof(MainMenu).Assembly.GetType(parts[0]) ?? typeof(GameObject).Assembly.GetType(parts[0]);
		MethodInfo method = type?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
		if (method == null)
			throw new ArgumentException("No button " + handler);
		ParameterInfo[] parameters = method.GetParameters();
		Component target = parameters.Length == 0 && arg != null
			? (Component)Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => type.IsInstanceOfType(c) && c.name == arg)
			: (Component)Object.FindObjectOfType(type);
		if (target == null)
			throw new ArgumentException("No active " + parts[0] + (arg != null ? " " + arg : ""));
		object[] values = parameters.Length == 0 ? null : new[] { Value(arg, parameters[0].ParameterType) };
		try
		{
			method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	// The car can only run into what is there: an active object.
	static GameObject There(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("No active object " + name);
	}

	static object Value(string arg, Type type)
	{
		if (type == typeof(int))
			return int.Parse(arg, CultureInfo.InvariantCulture);
		if (type == typeof(float))
			return float.Parse(arg, CultureInfo.InvariantCulture);
		if (type == typeof(GameObject))
			return EngineHost.Find(arg);
		return arg;
	}

	// Two frames: a load asked for in the first is built at its end and started in the second.
	static void Frames()
	{
		EngineHost.Frame();
		EngineHost.Frame();
	}

	/// <summary>What the player sees: the scene, the coins, the open panels, the texts, the minimap's markers in play and, at Home, the level page.</summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		screen.Append(SceneManager.GetActiveScene().name).Append(" | coins ").Append(PlayerPrefs.GetInt("Tcoins"));
		screen.Append("\n  panels: ").Append(string.Join(", ", Scenes.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
		LevelSelect levels = Object.FindObjectOfType<LevelSelect>();
		// The level page's own texts are summed up on its line.
		var texts = Object.FindObjectsOfType<Text>().Where(t => t.text != "" && (levels == null || !levels.ArrivalLevels.Contains(t.transform.parent?.gameObject)));
		screen.Append("\n  texts: ").Append(string.Join(", ", texts.Select(t => t.name + " \"" + t.text + "\"")));
		// The markers on the minimap, as the player sees them.
		if (Object.FindObjectOfType<MinimapSR>() != null)
			screen.Append("\n  minimap: ").Append(string.Join(", ", Object.FindObjectsOfType<bl_MiniMapItem>().Where(m => m.enabled).Select(m => m.name)));
		if (levels != null)
		{
			var open = levels.ArrivalLevels.Select((entry, i) => (entry.transform, i))
				.Where(e => e.transform.GetChild(1).gameObject.activeSelf)
				.Select(e => (e.i + 1) + new string('*', Enumerable.Range(6, 3).Count(c => e.transform.GetChild(c).gameObject.activeSelf)) + " " + levels.ArrivalbestTime[e.i].text);
			screen.Append("\n  level page: ").Append(string.Join(", ", open));
		}
		return screen.ToString();
	}
}
