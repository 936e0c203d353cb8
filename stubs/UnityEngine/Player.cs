// Stand-in for the Unity player's core: the scene registry, LoadLevel, the frame loop with the lifecycle messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable), Destroy at the end of the frame.
// The host registers a builder per scene and drives frames; it is the only caller of the public members here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		private static readonly Dictionary<string, Action> s_dScenes = new Dictionary<string, Action>();
		private static List<GameObject> s_lObjects = new List<GameObject>();
		private static readonly List<Object> s_lToDestroy = new List<Object>();
		private static readonly Dictionary<(Type, string), MethodInfo> s_dMethods = new Dictionary<(Type, string), MethodInfo>();
		private static bool s_bBuilding;
		private static string s_sPendingLevel;

		/** Where the player prints what a person would see: log lines, scene loads, URLs, banners. */
		public static Action<string> Output = Console.WriteLine;
		/** The exceptions scripts threw, in order. */
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Print(string iText) { Output?.Invoke(iText); }
		public static void RegisterScene(string iName, Action iBuilder) { s_dScenes[iName] = iBuilder; }
		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		/** Drops every object, kept ones included, and resets time: a fresh start of the game. */
		public static void Reset()
		{
			s_lObjects = new List<GameObject>();
			s_lToDestroy.Clear();
			s_sPendingLevel = null;
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.loadedLevelName = null;
		}

		/** Loads a scene now: objects not kept by DontDestroyOnLoad go, the builder runs, then Awake/OnEnable. */
		public static void LoadScene(string iName)
		{
			Action builder;
			if (!s_dScenes.TryGetValue(iName, out builder)) throw new ArgumentException("Scene not registered: " + iName);
			foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.m_bKeep).ToList()) DestroyNow(go);
			Application.loadedLevelName = iName;
			Print("[scene] " + iName);
			s_bBuilding = true;
			List<GameObject> before = Live().ToList();
			try { builder(); }
			finally { s_bBuilding = false; }
			foreach (GameObject go in Live().Except(before).ToList())
				if (go.activeInHierarchy) WakeUp(go);
		}

		/** One frame of iSeconds (real time); game time advances by it times Time.timeScale. */
		public static void Frame(float iSeconds)
		{
			Time.Advance(iSeconds);
			Input.BeginFrame();
			List<MonoBehaviour> lBehaviours = Running().ToList();
			foreach (MonoBehaviour mb in lBehaviours)
				if (!mb.m_bStarted && IsRunning(mb)) { mb.m_bStarted = true; Call(mb, "Start"); }
			if (Time.timeScale > 0) Each(lBehaviours, "FixedUpdate");
			Each(lBehaviours, "Update");
			Each(lBehaviours, "LateUpdate");
			GUI.BeginFrame();
			Each(lBehaviours, "OnGUI");
			foreach (Object o in s_lToDestroy.ToList()) DestroyNow(o);
			s_lToDestroy.Clear();
			Input.EndFrame();
			if (s_sPendingLevel != null)
			{
				string sLevel = s_sPendingLevel;
				s_sPendingLevel = null;
				LoadScene(sLevel);
			}
		}

		internal static void RequestLevel(string iName) { s_sPendingLevel = iName; }
		internal static IEnumerable<GameObject> Live() { return s_lObjects.Where(g => !g.m_bDestroyed); }
		internal static void Register(GameObject iObject) { s_lObjects.Add(iObject); }

		private static IEnumerable<MonoBehaviour> Running() { return Live().ToList().SelectMany(g => g.m_lComponents.ToList()).OfType<MonoBehaviour>().Where(IsRunning); }
		private static bool IsRunning(MonoBehaviour iBehaviour) { return !iBehaviour.m_bDestroyed && iBehaviour.m_bEnabled && iBehaviour.m_bAwoken && iBehaviour.gameObject.activeInHierarchy; }
		private static void Each(List<MonoBehaviour> iBehaviours, string iMethod)
		{
			foreach (MonoBehaviour mb in iBehaviours)
				if (IsRunning(mb) && mb.m_bStarted) Call(mb, iMethod);
		}

		internal static void ComponentAdded(Component iComponent)
		{
			MonoBehaviour mb = iComponent as MonoBehaviour;
			if (mb != null && !s_bBuilding && iComponent.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void ActivationChanged(GameObject iObject, bool iNowActive)
		{
			if (s_bBuilding) return;
			if (iNowActive) WakeUp(iObject);
			else foreach (MonoBehaviour mb in iObject.GetComponentsInChildren<MonoBehaviour>(true))
					if (mb.m_bEnabled && mb.m_bAwoken) Call(mb, "OnDisable");
		}

		private static void WakeUp(GameObject iObject)
		{
			foreach (MonoBehaviour mb in iObject.GetComponentsInChildren<MonoBehaviour>(false)) Wake(mb);
		}

		private static void Wake(MonoBehaviour iBehaviour)
		{
			iBehaviour.gameObject.m_bAwake = true;
			if (!iBehaviour.m_bAwoken) { iBehaviour.m_bAwoken = true; Call(iBehaviour, "Awake"); }
			if (iBehaviour.m_bEnabled && !iBehaviour.m_bDestroyed) Call(iBehaviour, "OnEnable");
		}

		internal static void Destroy(Object iObject) { s_lToDestroy.Add(iObject); }

		private static void DestroyNow(Object iObject)
		{
			if (iObject.m_bDestroyed) return;
			GameObject go = iObject as GameObject;
			if (go == null)
			{
				Component c = (Component)iObject;
				c.m_bDestroyed = true;
				c.gameObject.m_lComponents.Remove(c);
				return;
			}
			foreach (Transform t in go.transform.m_lChildren.ToList()) DestroyNow(t.gameObject);
			if (go.activeInHierarchy) foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb.m_bEnabled && mb.m_bAwoken) Call(mb, "OnDisable");
			foreach (Component c in go.m_lComponents) c.m_bDestroyed = true;
			go.m_bDestroyed = true;
			if (go.transform.parent != null) go.transform.parent.m_lChildren.Remove(go.transform);
			s_lObjects.Remove(go);
		}

		/** Calls a message method (private or public, declared on the type or a base) when the behaviour has it. */
		internal static void Call(MonoBehaviour iBehaviour, string iMethod)
		{
			Type t = iBehaviour.GetType();
			MethodInfo mi;
			if (!s_dMethods.TryGetValue((t, iMethod), out mi))
			{
				for (Type s = t; s != null && mi == null && s != typeof(MonoBehaviour); s = s.BaseType)
					mi = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == iMethod && m.GetParameters().Length == 0);
				s_dMethods[(t, iMethod)] = mi;
			}
			if (mi == null) return;
			// come Unity: l'eccezione di uno script si scrive nel log e il frame continua
			try { mi.Invoke(iBehaviour, null); }
			catch (TargetInvocationException e) { Errors.Add(e.InnerException); Print("[exception] " + e.InnerException); }
		}
	}
}
