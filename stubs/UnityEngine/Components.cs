// Stand-in for UnityEngine's built-in components and assets (Renderer, Material, Shader, Texture2D, Camera, Animation,
// AudioSource, AudioClip, TextAsset, colliders, Mesh, ParticleSystem): what the game sets is recorded so the host can
// print it; nothing is drawn or heard. Colliders give the boxes that Physics.Raycast and Bounds checks use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string iName) { return new Shader { name = iName }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int iWidth, int iHeight) { }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		/** Shader properties the game sets (outline colour and width), recorded by name. */
		public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
		public void SetColor(string iName, Color iValue) { Properties[iName] = iValue; }
		public void SetFloat(string iName, float iValue) { Properties[iName] = iValue; }
		public override string ToString() { return name + " (" + (shader == null ? "-" : shader.name) + ")"; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material { name = "Default" } };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; uv = new Vector2[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/** Axis-aligned: centre and size scaled by the object's scale, around its position. */
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z)));
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		/** Perspective projection in pixels from the bottom-left, z the distance in front. */
		public Vector3 WorldToScreenPoint(Vector3 iPoint)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (iPoint - transform.position);
			float fTan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float fAspect = (float)Screen.width / Screen.height;
			float z = l.z == 0 ? 1e-5f : l.z;
			return new Vector3((l.x / (z * fTan * fAspect) + 1) * 0.5f * Screen.width, (l.y / (z * fTan) + 1) * 0.5f * Screen.height, l.z);
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_lStates = new List<AnimationState>();
		/** The clip last played, for the host to print; null when stopped. */
		public string Playing { get; private set; }
		/** The scene's builder names the clips the object carries. */
		public void AddClip(string iName) { m_lStates.Add(new AnimationState { name = iName }); }
		public AnimationState this[string iName] { get { return m_lStates.FirstOrDefault(s => s.name == iName); } }
		public IEnumerator GetEnumerator() { return m_lStates.GetEnumerator(); }
		public bool isPlaying { get { return Playing != null; } }
		public bool Play() { return m_lStates.Count > 0 && Play(m_lStates[0].name); }
		public bool Play(string iName)
		{
			if (this[iName] == null) return false;
			Playing = iName;
			return true;
		}
		public void CrossFade(string iName) { Play(iName); }
		public void Stop() { Playing = null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string iText) { text = iText; }
		public string text { get; private set; }
	}
}
