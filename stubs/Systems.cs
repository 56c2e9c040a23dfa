// Stand-in for the Unity engine's services that the game's scripts call: Time, PlayerPrefs
// (kept in memory; the host may keep them in a file), Input, Debug, Application, Gizmos, audio,
// physics without a physics engine (Raycast sees only the ground plane y = 0), UI, scene
// management, the sign-in of Social and WWW (no network here: a request ends at once with
// nothing loaded).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode released;
		internal static Vector2? drag;

		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && released == key; }
		public static bool GetMouseButton(int button) { return button == 0 && drag != null; }

		public static float GetAxis(string axisName)
		{
			if (drag == null)
				return 0;
			return axisName == "Mouse X" ? drag.Value.x : axisName == "Mouse Y" ? drag.Value.y : 0;
		}
	}

	public static class Debug
	{
		// The game's log goes to standard error, apart from what the player sees.
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>Addresses the game asked to open; nothing is opened here.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
		}

		public static void Quit()
		{
			EngineHost.Quit();
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static readonly List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)>();

		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
		public static void DrawWireSphere(Vector3 center, float radius) { spheres.Add((center, radius, color)); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float rpm, steerAngle, radius, suspensionDistance;
	}

	public class Collision
	{
		public Transform transform { get; }

		public Collision(Transform other)
		{
			transform = other;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// The stand-in's whole world is the ground plane y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d.y >= 0 || origin.y < 0)
				return false;
			float distance = origin.y / -d.y;
			if (distance > maxDistance)
				return false;
			hitInfo.point = origin + d * distance;
			return true;
		}
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture2D : Object
	{
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class WWW
	{
		public WWW(string url)
		{
		}

		// There is no network: a request ends at once, with no error and nothing downloaded.
		public string error
		{
			get { return null; }
		}

		// Nothing was downloaded, so the texture keeps what it holds.
		public void LoadImageIntoTexture(Texture2D texture)
		{
		}

		public void Dispose()
		{
		}
	}

	public static class Social
	{
		static readonly LocalUser user = new LocalUser();
		/// <summary>Achievement ids reported while signed in.</summary>
		public static readonly List<string> reported = new List<string>();
		public static int achievementsShown;

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
				reported.Add(achievementID);
			callback(user.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			achievementsShown++;
		}

		internal static void Reset()
		{
			user.authenticated = false;
			user.userName = "";
			reported.Clear();
			achievementsShown = 0;
		}

		// A sign-in stand-in: it succeeds, on the next frame, only for the name the host gave.
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get; set; } = "";

			public void Authenticate(Action<bool> callback)
			{
				EngineHost.nextFrame.Add(() =>
				{
					authenticated = EngineHost.PlayerName != null;
					userName = EngineHost.PlayerName ?? "";
					callback(authenticated);
				});
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		// A load takes effect at the end of the current frame, as in Unity.
		public static void LoadScene(int sceneBuildIndex)
		{
			EngineHost.QueueLoad(EngineHost.SceneAt(sceneBuildIndex));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return EngineHost.QueueLoad(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = EngineHost.activeScene };
		}
	}
}
