// Stand-in for UnityEngine's static services: Application, Time, Screen, Debug, Resources, PlayerPrefs, Input, Physics, GUI.
// Real where the game's rules rest on them (time, input fed by the host, box raycasts, prefs in a file); the rest is recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static void LoadLevel(string iName) { Player.RequestLevel(iName); }
		public static void OpenURL(string iUrl) { Player.Print("[url] " + iUrl); }
		public static string persistentDataPath
		{
			get
			{
				string sPath = Environment.GetEnvironmentVariable("PROGRAM_DATA_PATH");
				if (string.IsNullOrEmpty(sPath)) sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-game");
				Directory.CreateDirectory(sPath);
				return sPath;
			}
		}
	}

	public static class Time
	{
		private static float s_fTimeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get { return s_fTimeScale; } set { s_fTimeScale = value; } }
		internal static void Advance(float iSeconds) { deltaTime = iSeconds * s_fTimeScale; time += deltaTime; }
		internal static void Reset() { deltaTime = 0; time = 0; s_fTimeScale = 1; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, unlike Unity, which reports the size of the actual
		/// screen or window. Camera.WorldToScreenPoint takes its aspect ratio from these two
		/// values.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always false here, unlike Unity, which gives true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object iMessage) { Player.Print("[log] " + iMessage); }
		public static void LogError(object iMessage) { Player.Print("[error] " + iMessage); }
		public static void DrawRay(Vector3 iStart, Vector3 iDir, Color iColor) { }
		public static void DebugBreak() { }
	}

	public static class Resources
	{
		/** Files under the build's Resources folder: text and xml give a TextAsset, images a Texture2D, sounds an AudioClip. */
		public static Object Load(string iPath)
		{
			string sDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(iPath) ?? "");
			string sFile = Directory.Exists(sDir) ? Directory.GetFiles(sDir, Path.GetFileName(iPath) + ".*").FirstOrDefault() : null;
			if (sFile == null) return null;
			switch (Path.GetExtension(sFile).ToLowerInvariant())
			{
				case ".png": case ".jpg": return new Texture2D(1, 1) { name = Path.GetFileName(iPath) };
				case ".wav": case ".ogg": case ".mp3": return new AudioClip { name = Path.GetFileName(iPath) };
				default: return new TextAsset(File.ReadAllText(sFile)) { name = Path.GetFileName(iPath) };
			}
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_dValues;
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_dValues == null)
				{
					s_dValues = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string l in File.ReadAllLines(FilePath))
						{
							int i = l.IndexOf('=');
							if (i > 0) s_dValues[l.Substring(0, i)] = l.Substring(i + 1);
						}
				}
				return s_dValues;
			}
		}
		internal static void Reload() { s_dValues = null; }
		public static bool HasKey(string iKey) { return Values.ContainsKey(iKey); }
		public static int GetInt(string iKey, int iDefault = 0) { string s; return Values.TryGetValue(iKey, out s) ? int.Parse(s, CultureInfo.InvariantCulture) : iDefault; }
		public static void SetInt(string iKey, int iValue) { Values[iKey] = iValue.ToString(CultureInfo.InvariantCulture); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { None, A, B }

	public static class Input
	{
		private static Vector3 s_vMouse;
		private static bool s_bMouse, s_bMouseBefore, s_bMouseHost, s_bTouchHost;
		private static Vector2 s_vTouch;
		private static readonly HashSet<KeyCode> s_hKeysHeld = new HashSet<KeyCode>(), s_hKeysDown = new HashSet<KeyCode>();
		private static readonly HashSet<string> s_hButtonsDown = new HashSet<string>();
		private static readonly Dictionary<string, float> s_dAxes = new Dictionary<string, float>();

		// fed by the host
		public static void SetMouse(Vector2 iPosition, bool iHeld) { s_vMouse = iPosition; s_bMouseHost = iHeld; }
		public static void SetTouch(Vector2? iPosition) { s_bTouchHost = iPosition.HasValue; if (iPosition.HasValue) s_vTouch = iPosition.Value; }
		public static void PressKey(KeyCode iKey) { s_hKeysDown.Add(iKey); }
		public static void PressButton(string iName) { s_hButtonsDown.Add(iName); }
		public static void SetAxis(string iName, float iValue) { s_dAxes[iName] = iValue; }

		internal static void Reset()
		{
			s_bMouse = s_bMouseBefore = s_bMouseHost = s_bTouchHost = false;
			s_hKeysHeld.Clear(); s_hKeysDown.Clear(); s_hButtonsDown.Clear(); s_dAxes.Clear();
		}
		internal static void BeginFrame()
		{
			// come in Unity, un tocco vale anche come tasto 0 del mouse
			s_bMouse = s_bMouseHost || s_bTouchHost;
			if (s_bTouchHost) s_vMouse = s_vTouch;
			s_hKeysHeld.UnionWith(s_hKeysDown);
		}
		internal static void EndFrame()
		{
			s_bMouseBefore = s_bMouse;
			s_hKeysHeld.Clear(); s_hKeysDown.Clear(); s_hButtonsDown.Clear();
		}

		public static Vector3 mousePosition { get { return s_vMouse; } }
		/// <summary>
		/// Only button 0 is ever reported here, and any other button gives false, unlike Unity,
		/// where 1 and 2 are the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int iButton) { return iButton == 0 && s_bMouse; }
		public static bool GetMouseButtonDown(int iButton) { return iButton == 0 && s_bMouse && !s_bMouseBefore; }
		public static bool GetMouseButtonUp(int iButton) { return iButton == 0 && !s_bMouse && s_bMouseBefore; }
		public static int touchCount { get { return s_bTouchHost ? 1 : 0; } }
		public static Touch[] touches
		{
			get
			{
				if (!s_bTouchHost) return new Touch[0];
				return new[] { new Touch { position = s_vTouch } };
			}
		}
		/// <summary>
		/// EndFrame clears the held set, so a key passed to PressKey counts as held only in that
		/// one frame. This differs from Unity, where GetKey stays true for as long as the key is
		/// down.
		/// </summary>
		public static bool GetKey(KeyCode iKey) { return s_hKeysHeld.Contains(iKey); }
		public static bool GetKeyDown(KeyCode iKey) { return s_hKeysDown.Contains(iKey); }
		public static bool GetButtonDown(string iName) { return s_hButtonsDown.Contains(iName); }
		public static float GetAxis(string iName) { float f; return s_dAxes.TryGetValue(iName, out f) ? f : 0; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray iRay, out RaycastHit oHit) { return Raycast(iRay, out oHit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray iRay, out RaycastHit oHit, float iDistance) { return Raycast(iRay, out oHit, iDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 iOrigin, Vector3 iDirection, out RaycastHit oHit) { return Raycast(new Ray(iOrigin, iDirection), out oHit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 iOrigin, Vector3 iDirection, out RaycastHit oHit, float iDistance) { return Raycast(new Ray(iOrigin, iDirection), out oHit, iDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 iOrigin, Vector3 iDirection, out RaycastHit oHit, float iDistance, int iLayerMask) { return Raycast(new Ray(iOrigin, iDirection), out oHit, iDistance, iLayerMask); }

		/** Nearest enabled BoxCollider of an active object on a layer of the mask, within the distance. */
		public static bool Raycast(Ray iRay, out RaycastHit oHit, float iDistance, int iLayerMask)
		{
			oHit = new RaycastHit();
			float fBest = iDistance;
			bool bHit = false;
			foreach (GameObject go in Player.Live())
			{
				if (!go.activeInHierarchy || (iLayerMask & (1 << go.layer)) == 0) continue;
				// Only BoxCollider components are tested, so other collider types never take a hit
				// here, unlike Unity, where every enabled collider can.
				foreach (BoxCollider bc in go.GetComponents<BoxCollider>())
				{
					float d;
					if (bc.enabled && bc.bounds.IntersectRay(iRay, out d) && d <= fBest)
					{
						fBest = d; bHit = true;
						oHit = new RaycastHit { collider = bc, distance = d, point = iRay.GetPoint(d) };
					}
				}
			}
			return bHit;
		}
	}

	public static class GUI
	{
		/** What OnGUI drew this frame: the host prints it. */
		public static readonly List<string> Drawn = new List<string>();
		public static Color color { get; set; } = Color.white;
		internal static void BeginFrame() { Drawn.Clear(); }
		public static void DrawTexture(Rect iPosition, Texture iTexture)
		{
			Drawn.Add((iTexture == null ? "(none)" : iTexture.name) + " at " + iPosition + (color != Color.white ? " colour " + color : ""));
		}
	}

	/// <summary>
	/// Takes the type and ignores it. In Unity, AddComponent also adds the required component, but
	/// nothing here acts on this attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type iType) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string iMenu) { } }
}
