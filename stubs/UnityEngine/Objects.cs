// Stand-in for the Unity engine: objects, components and the transform hierarchy (Unity 4 API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal static int count;
		internal int id = ++count;
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || Dead(a) && Dead(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		// Marked now, done at the end of the frame.
		public static void Destroy(Object obj) { if (!Dead(obj)) Host.doomed.Add(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be passed: a component throws here, where Unity clones the
			// component's whole object.
			GameObject copy = Host.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour mb in copy.Tree().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Host.Awake(mb);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Host.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Host.loading && c is MonoBehaviour) Host.Awake(c as MonoBehaviour);
			return c;
		}
		/// <summary>
		/// Only sets the flag; Unity would also run Awake on first activation and send OnEnable or
		/// OnDisable.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree())); }

		/// <summary>
		/// Matches the whole name only; Unity reads a name containing '/' as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Host.Live().FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		internal virtual Component Copy() {
			// Fields keep pointing at the original's objects, where Unity redirects references
			// within the copied hierarchy to the copies.
			Component c = (Component)MemberwiseClone();
			c.id = ++count;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal override Component Copy() {
			MonoBehaviour mb = (MonoBehaviour)base.Copy();
			mb.awoken = mb.started = false;
			return mb;
		}
		public void Invoke(string methodName, float time) { Host.invokes.Add(Tuple.Create(this, methodName, Host.time + time)); }
		public Coroutine StartCoroutine(IEnumerator routine) {
			Host.Step(new Coroutine { owner = this, routine = routine });
			// Returns null, where Unity returns a Coroutine handle.
			return null;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(x, y, z);
			else rotation = Quaternion.Euler(x, y, z) * rotation;
		}
		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class Texture2D : Object {
		/// <summary>
		/// Width and height are ignored.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material {
		public Color color = Color.white;
		public Texture2D mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		internal override Component Copy() {
			Renderer r = (Renderer)base.Copy();
			r.material = new Material { color = material.color, mainTexture = material.mainTexture };
			return r;
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	// The only shape: a box along the world axes.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		/// <summary>
		/// Only stored; nothing here falls or moves a body, unlike Unity's physics.
		/// </summary>
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
