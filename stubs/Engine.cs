// Stand-in for the Unity engine's player loop, scene loading and raycasts, and the small API of its
// own that the host (example/) and the tests drive it with: register a scene, run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The loaded scene's root objects. An object taken out of it is an asset, as a prefab is.</summary>
		public static List<GameObject> roots = new List<GameObject> ();
		internal static List<(Object obj, float time)> destroys = new List<(Object, float)> ();
		internal static List<Routine> routines = new List<Routine> ();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string methodName;
			public float resumeAt;
			public int frame;
		}

		public static void RegisterScene (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>Replaces the scene with the registered one; an unknown name leaves the scene as it is.</summary>
		internal static void Load (string name) {
			if (!scenes.TryGetValue (name, out Action build)) throw new ArgumentException ("unknown scene " + name);
			roots.Clear ();
			destroys.Clear ();
			routines.Clear ();
			awoken.Clear ();
			started.Clear ();
			build ();
		}

		/// <summary>
		/// One frame: Awake of new behaviours, all before any Start, then Start, Update, coroutines,
		/// agents, playing audio, LateUpdate and due destroys. Only active objects and enabled
		/// behaviours run.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				if (b.gameObject.activeInHierarchy && awoken.Add (b)) Call (b, "Awake");
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled && b.gameObject.activeInHierarchy && started.Add (b)) Call (b, "Start");
			Message ("Update");
			foreach (Routine r in routines.ToList ())
				if (r.resumeAt <= Time.time && r.frame != Time.frameCount && r.owner.gameObject.activeInHierarchy) Step (r);
			foreach (GameObject g in All (false).ToList ()) {
				foreach (AI.NavMeshAgent agent in g.GetComponents<AI.NavMeshAgent> ()) agent.Move (deltaTime);
				foreach (AudioSource source in g.GetComponents<AudioSource> ()) if (source.isPlaying) source.time += deltaTime;
			}
			Message ("LateUpdate");
			foreach (var d in destroys.Where (d => d.time <= Time.time).ToList ()) {
				destroys.Remove (d);
				if (d.obj is Component c) c.gameObject.components.Remove (c);
				else if (((GameObject)d.obj).transform.parentTr is Transform parent) parent.children.Remove (((GameObject)d.obj).transform);
				else roots.Remove ((GameObject)d.obj);
			}
			Time.time += deltaTime;
			Time.frameCount++;
		}

		static List<MonoBehaviour> Behaviours () {
			return All (false).SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ();
		}

		static void Message (string methodName) {
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled && b.gameObject.activeInHierarchy && started.Contains (b)) Call (b, methodName);
		}

		internal static void Step (Routine r) {
			r.frame = Time.frameCount;
			if (!r.routine.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.resumeAt = Time.time + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0.0f);
			if (!routines.Contains (r)) routines.Add (r);
		}

		/// <summary>Unity's messages are found by name, private methods too; a missing one is skipped.</summary>
		internal static void Call (MonoBehaviour behaviour, string methodName, object value = null) {
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static IEnumerable<GameObject> All (bool includeInactive) {
			return roots.ToList ().SelectMany (g => Tree (g, includeInactive));
		}

		internal static IEnumerable<GameObject> Tree (GameObject g, bool includeInactive) {
			if (!includeInactive && !g.activeSelf) yield break;
			yield return g;
			foreach (Transform child in g.transform)
				foreach (GameObject d in Tree (child.gameObject, includeInactive)) yield return d;
		}

		/// <summary>A name anywhere in the scene, or a path such as Player/Weapons/Gun.</summary>
		public static GameObject Find (string path, bool includeInactive) {
			string[] names = path.Split ('/');
			GameObject found = All (includeInactive).FirstOrDefault (g => g.name == names[0]);
			for (int i = 1; found != null && i < names.Length; i++)
				found = found.transform.children.Select (t => t.gameObject).FirstOrDefault (g => g.name == names[i] && (includeInactive || g.activeSelf));
			return found;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class LayerMask {
		/// <summary>The project's layer names by number, as its settings give them.</summary>
		public static string[] names = new string[32];

		public static int GetMask (params string[] layerNames) {
			return layerNames.Select (n => Array.IndexOf (names, n)).Where (i => i >= 0).Aggregate (0, (mask, i) => mask | 1 << i);
		}
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider on an active object of a masked layer, each collider taken as
		/// a sphere round its object's position (its radius where it has one, else 0.5).
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit ();
			Vector3 direction = ray.direction.normalized;
			float nearest = maxDistance;
			foreach (GameObject g in Engine.All (false)) {
				if ((layerMask & 1 << g.layer) == 0) continue;
				foreach (Collider c in g.GetComponents<Collider> ()) {
					if (!c.enabled) continue;
					float radius = c is SphereCollider s ? s.radius : c is CapsuleCollider k ? k.radius : 0.5f;
					Vector3 toCenter = g.transform.position - ray.origin;
					float along = Vector3.Dot (toCenter, direction);
					float apart = Vector3.Dot (toCenter, toCenter) - along * along;
					if (along < 0 || apart > radius * radius) continue;
					float distance = MathF.Max (0, along - MathF.Sqrt (radius * radius - apart));
					if (distance > nearest) continue;
					nearest = distance;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + direction * distance;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
