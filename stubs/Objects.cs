// Stand-in for the engine's objects and components (namespace UnityEngine): only the members that
// the game's scripts call and the host needs. Nothing is rendered, simulated or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// False for null or a destroyed object, as the engine's objects test.
		/// </summary>
		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Effects hold no scripts, so no components are copied.
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			return copy;
		}

		public static void DestroyObject (GameObject obj) {
			Engine.doomed.Add (obj);
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			List<T> found = new List<T> ();
			foreach (GameObject obj in Engine.objects) {
				if (obj.activeInHierarchy) {
					foreach (Component component in obj.components) {
						if (component is T) found.Add ((T)component);
					}
				}
			}
			return found.ToArray ();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		/// <summary>
		/// A new object joins the loaded scene.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class {
			return GetComponent (typeof (T)) as T;
		}

		public Component GetComponent (System.Type type) {
			return components.Find (component => type.IsInstanceOfType (component));
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (obj => obj.name == name && obj.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.objects.Find (obj => obj.tag == tag && obj.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on each script of the object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour) Engine.Call ((MonoBehaviour)component, methodName, value);
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Vector3 eulerAngles;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find (string name) {
			return children.Find (child => child.name == name);
		}

		public Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public void Translate (Vector3 translation) {
			position = new Vector3 (position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = new Vector3 (eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		/// <summary>
		/// The coroutine runs at once up to its first yield.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Run (this, routine);
		}

		public void StartCoroutine (string methodName, object value) {
			IEnumerator routine = Engine.Call (this, methodName, value) as IEnumerator;
			if (routine != null) Engine.Run (this, routine);
		}
	}

	public class Canvas : Behaviour {
	}

	/// <summary>
	/// No audio device: a play is printed, and the source counts as playing until the end of that frame.
	/// </summary>
	public class AudioSource : Behaviour {

		public float volume = 1;
		int playedFrame = -1;

		public bool isPlaying { get { return playedFrame == Engine.frameCount; } }

		public void Play () {
			playedFrame = Engine.frameCount;
			System.Console.WriteLine ("[sound] " + name + " volume " + Engine.Number (volume));
		}
	}

	/// <summary>
	/// Physics is not simulated: forces only add up.
	/// </summary>
	public class Rigidbody2D : Component {

		public Vector2 force;

		public void AddForce (Vector2 added) {
			force = new Vector2 (force.x + added.x, force.y + added.y);
		}
	}

	public class Collider2D : Behaviour {

		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {

		public GameObject gameObject;
	}

	public class ParticleRenderer : Behaviour {

		public Material material = new Material ();
	}

	public class Material {

		public Texture mainTexture;
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}
}
