// The host: plays the Unity player's part. It registers a builder per scene, starts at the logo screen,
// runs the frame loop and turns commands read from stdin into input, printing what the screen shows.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameHost
{
	public const float FrameSeconds = 1f / 30f;
	public readonly List<string> Output = new List<string>();
	public Action<string> Echo;

	/** A fresh start of the game: every object and time reset, saved data and prefs kept; iController
	 * ("mouse" or "gamepad") is the platform's controller, the touch device when none. */
	public GameHost(Action<string> iEcho = null, string iController = null)
	{
		Echo = iEcho;
		Player.Output = Print;
		Player.Reset();
		RestartGameStatics();
		if (iController == "mouse") StaticGameSettings.ControllerType = IGameController.CONTROLLERTYPE.CT_MOUSETOUCH;
		if (iController == "gamepad") StaticGameSettings.ControllerType = IGameController.CONTROLLERTYPE.CT_GAMEPADCONTROLLER;
		Scenes.RegisterAll();
		Player.LoadScene("PresentationLogoScreen");
	}

	/** As in a new process, the game's static fields start over from their initial values. */
	private static void RestartGameStatics()
	{
		foreach (Type t in typeof(GameplayStatus).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) RunTypeInitializer(t.TypeInitializer);
		}
	}

	/** Runs a static constructor again: reflection's Invoke skips one that has already run. */
	private static void RunTypeInitializer(System.Reflection.ConstructorInfo iInitializer)
	{
		System.Reflection.Emit.DynamicMethod dm = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, iInitializer.Module, true);
		System.Reflection.Emit.ILGenerator il = dm.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, iInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		((Action)dm.CreateDelegate(typeof(Action)))();
	}

	public void Print(string iLine)
	{
		Output.Add(iLine);
		Echo?.Invoke(iLine);
	}

	public void Run(params string[] iCommands)
	{
		foreach (string sCommand in iCommands) Execute(sCommand);
	}

	public void Frames(int iCount)
	{
		for (int i = 0; i < iCount; i++) Player.Frame(FrameSeconds);
	}

	/** Runs one command line; false for quit. */
	public bool Execute(string iLine)
	{
		string[] a = iLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		string sRest = iLine.Trim().Substring(a[0].Length).Trim();
		switch (a[0])
		{
			case "frames": Frames(int.Parse(a[1])); break;
			case "seconds": Frames((int)Math.Round(F(a[1]) / FrameSeconds)); break;
			case "click":
				GameObject go = GameObject.Find(sRest);
				if (go == null) Print("[refused] " + sRest + " is not active");
				else if (!Clicked(go)) Print("[refused] " + sRest + " has no button");
				else Frames(1);
				break;
			case "touch": Input.SetTouch(new Vector2(F(a[1]), F(a[2]))); break;
			case "untouch": Input.SetTouch(null); break;
			case "mouse": Input.SetMouse(new Vector2(F(a[1]), F(a[2])), true); break;
			case "mouseup": Input.SetMouse(Input.mousePosition, false); break;
			case "key":
				KeyCode k;
				if (Enum.TryParse(a[1], out k)) Input.PressKey(k); else Input.PressButton(a[1]);
				Frames(1);
				break;
			case "axis": Input.SetAxis(a[1], F(a[2])); break;
			case "show": Show(); break;
			case "where":
				GameObject w = GameObject.Find(sRest);
				Print(w == null ? "[refused] " + sRest + " is not active" : sRest + " at " + w.transform.position + " rotation " + w.transform.eulerAngles + (w.animation == null ? "" : " clip " + w.animation.Playing)
					+ (w.renderer == null ? "" : " materials " + string.Join(", ", w.renderer.materials.Select(m => m + " " + m.color + " offset " + m.mainTextureOffset)))
					+ (w.camera == null ? "" : string.Format(CultureInfo.InvariantCulture, " rect ({0:F2}, {1:F2}, {2:F2}, {3:F2})", w.camera.rect.x, w.camera.rect.y, w.camera.rect.width, w.camera.rect.height)));
				break;
			case "quit": return false;
			default: Print("[refused] unknown command: " + a[0]); break;
		}
		return true;
	}

	/** An NGUI click; as in Unity, an exception in its handler is logged and the game goes on. */
	private static bool Clicked(GameObject iObject)
	{
		try { return UIButton.Click(iObject); }
		catch (Exception e) { Player.Errors.Add(e); Player.Print("[exception] " + e); return true; }
	}

	private static float F(string iText) { return float.Parse(iText, CultureInfo.InvariantCulture); }

	/** Each active object with a label or sprite, what OnGUI drew last frame, and the banner. */
	public void Show()
	{
		Print("[show] scene " + Application.loadedLevelName);
		foreach (GameObject go in Player.Objects.Where(g => g.activeInHierarchy))
		{
			UILabel l = go.GetComponent<UILabel>();
			UISprite s = go.GetComponent<UISprite>();
			string sName = ShownName(go);
			if (l != null && l.enabled) Print("  " + sName + ": \"" + l.text + "\"");
			else if (s != null && s.enabled) Print("  " + sName + ": [" + s.spriteName + "]" + (s.color == Color.white ? "" : " " + s.color));
		}
		foreach (AudioSource a in Player.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()))
			Print("  audio " + a.name + ": " + (a.clip == null ? "-" : a.clip.name) + " volume " + a.volume.ToString(CultureInfo.InvariantCulture) + (a.isPlaying ? " playing" : ""));
		foreach (string d in GUI.Drawn) Print("  gui: " + d);
		GoogleMobileAdBanner b = GoogleMobileAd.Banners.LastOrDefault();
		Print("  banner: " + (b == null ? "none" : b.IsShown ? "shown" : "hidden"));
	}

	/** The object's name, led by as many parents as it takes to tell it from other active objects (as click and where take it). */
	private static string ShownName(GameObject iObject)
	{
		List<Transform> lOthers = Player.Objects.Where(g => g != iObject && g.activeInHierarchy && g.name == iObject.name).Select(g => g.transform).ToList();
		string sName = iObject.name;
		for (Transform t = iObject.transform.parent; lOthers.Count > 0 && t != null; t = t.parent)
		{
			sName = t.name + "/" + sName;
			lOthers = lOthers.Select(o => o.parent).Where(o => o != null && o.name == t.name).ToList();
		}
		return sName;
	}

	public static void Main(string[] iArgs)
	{
		GameHost h = new GameHost(Console.WriteLine, iArgs.FirstOrDefault());
		string sLine;
		while ((sLine = Console.ReadLine()) != null && h.Execute(sLine)) { }
	}
}

/** The scene builders; each file under Scenes/ adds its own. */
public static partial class Scenes
{
	public static void RegisterAll()
	{
		RegisterMenus();
		RegisterLevels();
	}

	/** A new object, optionally under a parent, at a local position. */
	public static GameObject Make(string iName, GameObject iParent = null, float iX = 0, float iY = 0, float iZ = 0, string iTag = null)
	{
		GameObject go = new GameObject(iName);
		if (iParent != null) go.transform.parent = iParent.transform;
		go.transform.localPosition = new Vector3(iX, iY, iZ);
		if (iTag != null) go.tag = iTag;
		return go;
	}

	public static UILabel Label(string iName, GameObject iParent, string iText = "")
	{
		UILabel l = Make(iName, iParent).AddComponent<UILabel>();
		l.text = iText;
		return l;
	}

	public static UISprite Sprite(string iName, GameObject iParent, string iSprite = "")
	{
		UISprite s = Make(iName, iParent).AddComponent<UISprite>();
		s.spriteName = iSprite;
		return s;
	}

	/** An NGUI button whose click runs iMethod on iTarget. */
	public static GameObject Button(string iName, GameObject iParent, MonoBehaviour iTarget, string iMethod, string iSprite = null)
	{
		GameObject go = Make(iName, iParent);
		if (iSprite != null) go.AddComponent<UISprite>().spriteName = iSprite;
		UIButton b = go.AddComponent<UIButton>();
		b.normalSprite = iSprite ?? "";
		b.onClick.Add(new EventDelegate(iTarget, iMethod));
		return go;
	}

	/** The main camera, tagged as Unity's Camera.main looks for it. */
	public static GameObject MainCamera(float iX = 0, float iY = 0, float iZ = 0)
	{
		GameObject go = Make("Main Camera", null, iX, iY, iZ, "MainCamera");
		go.AddComponent<Camera>();
		return go;
	}
}
