// Stand-in for the Unity engine (UnityEngine.dll), which no registry serves. It is not the engine:
// a plain version of the members the game's scripts and the start call, with objects, components,
// colliders, an animator, audio, UI and a navigation agent that only keep and move plain values.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies the object with its components and children; the components' fields are copied as
		/// they are. The copy is new to the frame loop, so it gets Awake and Start.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = (GameObject)(Object)original;
			GameObject copy = source.Copy (source.name + "(Clone)", null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static void Destroy (Object obj, float t = 0.0f) {
			Engine.destroys.Add ((obj, Time.time + t));
		}

		public override string ToString () {
			return name;
		}
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T> () where T : ScriptableObject, new () {
			return new T ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		/// <summary>A new object is a root of the loaded scene.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.roots.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public void SetActive (bool value) {
			active = value;
		}

		public bool activeSelf => active;

		/// <summary>False also once the object has left the scene (destroyed, or another scene loaded).</summary>
		public bool activeInHierarchy => active && (transform.parentTr == null ? Engine.roots.Contains (this) : transform.parentTr.gameObject.activeInHierarchy);

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.All (false).FirstOrDefault (g => g.tag == tag);
		}

		public static GameObject Find (string name) {
			return Engine.Find (name, false);
		}

		/// <summary>Calls the method, private ones too, on every enabled MonoBehaviour of the object.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour> ())
				if (behaviour.enabled) Engine.Call (behaviour, methodName, value);
		}

		internal GameObject Copy (string copyName, Transform parent) {
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.name = copyName;
			copy.components = components.Select (c => c.CopyTo (copy)).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.children = new List<Transform> ();
			copy.transform.parentTr = parent;
			if (parent == null) Engine.roots.Add (copy);
			else parent.children.Add (copy.transform);
			foreach (Transform child in transform) child.gameObject.Copy (child.name, copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		/// <summary>The object's and its children's components, on active objects only.</summary>
		public T[] GetComponentsInChildren<T> () {
			return Engine.Tree (gameObject, false).SelectMany (g => g.GetComponents<T> ()).ToArray ();
		}

		internal Component CopyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public enum Space { World, Self }

	/// <summary>Keeps a local position and rotation, so children move and turn with their parent.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTr;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTr == null ? localPosition : parentTr.position + parentTr.rotation * localPosition; }
			set { localPosition = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * (value - parentTr.position); }
		}

		public Quaternion rotation {
			get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * value; }
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTr; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTr == null) Engine.roots.Remove (gameObject);
				else parentTr.children.Remove (this);
				parentTr = value;
				if (value == null) Engine.roots.Add (gameObject);
				else value.children.Add (this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (new Engine.Routine { owner = this, routine = routine });
		}

		/// <summary>Starts the routine the named method returns; StopCoroutine stops it by that name.</summary>
		public void StartCoroutine (string methodName) {
			IEnumerator routine = (IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
			Engine.Step (new Engine.Routine { owner = this, routine = routine, methodName = methodName });
		}

		public void StopCoroutine (string methodName) {
			Engine.routines.RemoveAll (r => r.owner == this && r.methodName == methodName);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static int frameCount;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider {
	}

	public class MeshCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>
	/// Keeps the velocity that forces give a body of mass 1 (a plain force acts for one 0.02 s
	/// physics step); there is no gravity and the body is not moved.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += mode == ForceMode.Impulse ? force : force * 0.02f;
		}

		public void AddTorque (Vector3 torque) {
			angularVelocity += torque * 0.02f;
		}
	}

	public struct AnimatorStateInfo {
	}

	public class StateMachineBehaviour : ScriptableObject {
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		}
	}

	/// <summary>
	/// Keeps parameters and layer weights. It plays no animation: the host enters a state by calling
	/// OnStateEnter on that state's behaviour.
	/// </summary>
	public class Animator : Behaviour {
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public float[] layerWeights = { 1.0f };
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour> ();

		public int layerCount => layerWeights.Length;

		T Get<T> (string name) {
			return parameters.TryGetValue (name, out object value) ? (T)value : default (T);
		}

		public int GetInteger (string name) => Get<int> (name);
		public void SetInteger (string name, int value) => parameters[name] = value;
		public bool GetBool (string name) => Get<bool> (name);
		public void SetBool (string name, bool value) => parameters[name] = value;
		public void SetFloat (string name, float value) => parameters[name] = value;
		public void SetTrigger (string name) => parameters[name] = true;

		public void SetLayerWeight (int layerIndex, float weight) {
			layerWeights[layerIndex] = weight;
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1.0f;
		public bool mute;
		public bool isPlaying;
		/// <summary>Seconds played since the last Play; the frame loop advances it while playing.</summary>
		public float time;

		public void Play () {
			isPlaying = true;
			time = 0.0f;
		}
	}

	public class LineRenderer : Behaviour {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}
	}
}

namespace UnityEngine.AI {
	/// <summary>Each frame, when enabled and not stopped, moves its object straight toward the destination.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float angularSpeed = 120.0f;
		public float stoppingDistance;
		public bool isStopped;
		Vector3 target;
		bool hasPath;

		public Vector3 destination {
			get { return target; }
			set { target = value; hasPath = true; }
		}

		/// <summary>Halts once within stoppingDistance, as the agent's remaining distance does.</summary>
		internal void Move (float deltaTime) {
			Vector3 gap = target - transform.position;
			if (!enabled || isStopped || !hasPath || gap.magnitude <= stoppingDistance) return;
			transform.position += gap.magnitude <= speed * deltaTime ? gap : gap.normalized * speed * deltaTime;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Scrollbar : Behaviour {
		public float value;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.Load (sceneName);
		}
	}
}
