// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// real hierarchy, activation, components, Find and lifecycle messages; no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;
		public virtual string name { get; set; }

		public static void Destroy(Object iObject) { if (!ReferenceEquals(iObject, null)) Player.Destroy(iObject); }
		public static void DontDestroyOnLoad(Object iObject)
		{
			GameObject go = iObject as GameObject ?? (iObject as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_bKeep = true;
		}

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_lComponents = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bKeep;
		internal bool m_bAwake;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string iName)
		{
			name = iName;
			AddComponent<Transform>();
			Player.Register(this);
		}

		public Transform transform { get { return (Transform)m_lComponents[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool iValue)
		{
			if (m_bActiveSelf == iValue) return;
			bool wasActive = activeInHierarchy;
			m_bActiveSelf = iValue;
			if (wasActive != activeInHierarchy) Player.ActivationChanged(this, !wasActive);
		}

		public Component AddComponent(Type iType)
		{
			Component c = (Component)Activator.CreateInstance(iType);
			c.m_goOwner = this;
			m_lComponents.Add(c);
			Player.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() where T : class { return m_lComponents.Where(c => !c.m_bDestroyed).OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : class { return m_lComponents.Where(c => !c.m_bDestroyed).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive) where T : class
		{
			List<T> l = new List<T>();
			if (!iIncludeInactive && !activeInHierarchy) return l.ToArray();
			l.AddRange(GetComponents<T>());
			foreach (Transform t in transform.m_lChildren) l.AddRange(t.gameObject.GetComponentsInChildren<T>(iIncludeInactive));
			return l.ToArray();
		}

		// Unity's component shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string iName)
		{
			string[] parts = iName.Split('/');
			foreach (GameObject g in Player.Live())
			{
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok) return g;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, and so FindWithTag gives null, unlike Unity,
		/// which throws when the tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string iTag) { return Player.Live().Where(g => g.tag == iTag && g.activeInHierarchy).ToArray(); }
		public static GameObject FindWithTag(string iTag) { return FindGameObjectsWithTag(iTag).FirstOrDefault(); }
		public static GameObject CreatePrimitive(PrimitiveType iType)
		{
			// Every primitive gets a BoxCollider and an empty Mesh here. Unity builds the shape's
			// mesh and gives every shape except the cube a collider that is not a box.
			GameObject go = new GameObject(iType.ToString());
			go.AddComponent<MeshFilter>().mesh = new Mesh();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Component : Object
	{
		internal GameObject m_goOwner;
		public GameObject gameObject { get { return m_goOwner; } }
		public Transform transform { get { return m_goOwner.transform; } }
		public override string name { get { return m_goOwner.name; } set { m_goOwner.name = value; } }
		public string tag { get { return m_goOwner.tag; } set { m_goOwner.tag = value; } }
		[Obsolete] public bool active { get { return m_goOwner.activeInHierarchy; } set { m_goOwner.SetActive(value); } }
		public T GetComponent<T>() where T : class { return m_goOwner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return m_goOwner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false) where T : class { return m_goOwner.GetComponentsInChildren<T>(iIncludeInactive); }
		public Renderer renderer { get { return m_goOwner.renderer; } }
		public Collider collider { get { return m_goOwner.collider; } }
		public Camera camera { get { return m_goOwner.camera; } }
		public AudioSource audio { get { return m_goOwner.audio; } }
		public ParticleSystem particleSystem { get { return m_goOwner.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				if (gameObject.activeInHierarchy && this is MonoBehaviour mb && gameObject.m_bAwake) Player.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken, m_bStarted;
	}

	public enum Space { World, Self }

	public class Transform : Component, System.Collections.IEnumerable
	{
		internal readonly List<Transform> m_lChildren = new List<Transform>();
		private Transform m_tParent;
		private Vector3 m_vLocalPosition;
		private Quaternion m_qLocalRotation = Quaternion.identity;
		private Vector3 m_vLocalScale = Vector3.one;

		public Transform parent
		{
			get { return m_tParent; }
			set
			{
				// come in Unity, la posizione nel mondo resta
				Vector3 p = position; Quaternion r = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				if (m_tParent != null) m_tParent.m_lChildren.Remove(this);
				m_tParent = value;
				if (value != null) value.m_lChildren.Add(this);
				position = p; rotation = r;
				if (wasActive != gameObject.activeInHierarchy) Player.ActivationChanged(gameObject, !wasActive);
			}
		}
		public Transform root { get { return m_tParent == null ? this : m_tParent.root; } }
		/// <summary>
		/// Iterates a copy of the child list, so reparenting children inside a foreach loop still
		/// visits every original child here. Unity's enumerator walks the live children by index
		/// and can skip some.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() { return m_lChildren.ToList().GetEnumerator(); }
		public Transform Find(string iName)
		{
			Transform t = this;
			foreach (string part in iName.Split('/'))
			{
				t = t.m_lChildren.FirstOrDefault(c => c.name == part && !c.m_bDestroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string iName) { return Find(iName); }

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation. Under a rotated parent with
		/// unequal scale this gives other values than Unity, whose lossyScale comes from the full
		/// world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return m_tParent == null ? m_vLocalScale : Vector3.Scale(m_tParent.lossyScale, m_vLocalScale); } }
		public Vector3 position
		{
			get { return m_tParent == null ? m_vLocalPosition : m_tParent.TransformPoint(m_vLocalPosition); }
			set { m_vLocalPosition = m_tParent == null ? value : m_tParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_tParent == null ? m_qLocalRotation : m_tParent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_tParent == null ? value : Quaternion.Inverse(m_tParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_qLocalRotation.eulerAngles; } set { m_qLocalRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void Translate(Vector3 iDelta) { Translate(iDelta, Space.Self); }
		public void Translate(Vector3 iDelta, Space iSpace) { position += iSpace == Space.World ? iDelta : rotation * iDelta; }
		public void Translate(float iX, float iY, float iZ) { Translate(new Vector3(iX, iY, iZ)); }
		public void Rotate(Vector3 iEuler) { Rotate(iEuler, Space.Self); }
		public void Rotate(Vector3 iEuler, Space iSpace)
		{
			Quaternion q = Quaternion.Euler(iEuler);
			if (iSpace == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float iX, float iY, float iZ) { Rotate(new Vector3(iX, iY, iZ), Space.Self); }
		public void Rotate(float iX, float iY, float iZ, Space iSpace) { Rotate(new Vector3(iX, iY, iZ), iSpace); }
		public void Rotate(Vector3 iAxis, float iAngle) { localRotation = localRotation * Quaternion.AngleAxis(iAngle, iAxis); }
		public void LookAt(Transform iTarget) { LookAt(iTarget.position); }
		public void LookAt(Vector3 iPoint) { forward = iPoint - position; }
		public void LookAt(Vector3 iPoint, Vector3 iUp) { rotation = Quaternion.LookRotation(iPoint - position, iUp); }
	}
}
