// The host's input: turns typed lines into the clicks, touches, animator states and frames the
// engine would deliver. OBJECT is a name or a path such as Player/Weapons/Gun; quote a name with
// spaces ("Main Camera").
//   click OBJECT COMPONENT.METHOD [ARG]   a UI event calling that public method
//   set OBJECT COMPONENT.MEMBER VALUE     what a slider or the Inspector does
//   move OBJECT X Y Z                     puts the object there (the joystick's part)
//   touch OBJECT OTHER                    a physics contact
//   state OBJECT BEHAVIOUR                the object's Animator enters the state with that behaviour
//   wait SECONDS                          runs frames of 1/60 s
//   show OBJECT                           the object, its animator and its components' fields
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands {
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>Runs one line; answers what show asks for, a line for a mistake, else nothing.</summary>
	public static string Run (string line) {
		string[] words = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value.Trim ('"')).ToArray ();
		try {
			if (words.Length == 0) return "";
			if (words[0] == "wait") {
				for (int i = 0; i < Math.Round (Number (words[1]) * 60); i++) Engine.Frame (1.0f / 60);
				return "";
			}
			GameObject target = Target (words[1]);
			switch (words[0]) {
			case "click":
				MethodInfo method = Member (target, words[2], (type, name) => type.GetMethod (name));
				object[] args = method.GetParameters ().Select (p => words.Length > 3 ? Value (words[3], p.ParameterType)
					: p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance (p.ParameterType) : null).ToArray ();
				method.Invoke (Component (target, words[2]), BindingFlags.DoNotWrapExceptions, null, args, null);
				return "";
			case "set":
				FieldInfo field = Member (target, words[2], (type, name) => type.GetField (name, Members));
				field.SetValue (Component (target, words[2]), Value (words[3], field.FieldType));
				return "";
			case "move":
				target.transform.position = new Vector3 (Number (words[2]), Number (words[3]), Number (words[4]));
				return "";
			case "touch":
				Touch (target, Target (words[2]));
				return "";
			case "state":
				Animator animator = target.GetComponent<Animator> () ?? throw new ArgumentException ("unknown component Animator");
				StateMachineBehaviour state = animator.behaviours.FirstOrDefault (b => b.GetType ().Name == words[2]) ?? throw new ArgumentException ("unknown state " + words[2]);
				state.OnStateEnter (animator, new AnimatorStateInfo (), 0);
				return "";
			case "show":
				return Show (target);
			}
			return "error: unknown command " + words[0];
		}
		catch (Exception e) {
			return "error: " + e.Message;
		}
	}

	static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static GameObject Target (string name) {
		return Engine.Find (name, true) ?? throw new ArgumentException ("unknown object " + name);
	}

	static Component Component (GameObject target, string member) {
		string name = member.Split ('.')[0];
		return target.GetComponents<Component> ().FirstOrDefault (c => c.GetType ().Name == name) ?? throw new ArgumentException ("unknown component " + name);
	}

	static T Member<T> (GameObject target, string member, Func<Type, string, T> find) {
		string name = member.Substring (member.IndexOf ('.') + 1);
		return find (Component (target, member).GetType (), name) ?? throw new ArgumentException ("unknown member " + member);
	}

	/// <summary>A number, text, an enum name or an Item asset by name, as the parameter's type asks.</summary>
	static object Value (string text, Type type) {
		if (type.IsEnum) return Enum.Parse (type, text);
		if (type == typeof (Item)) return Scenes.items.TryGetValue (text, out Item item) ? item : throw new ArgumentException ("unknown item " + text);
		return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Where an enabled collider of either is a trigger, OnTriggerEnter then OnTriggerStay go to
	/// both, each with the other's collider; else, when both have one, OnCollisionEnter.
	/// </summary>
	static void Touch (GameObject a, GameObject b) {
		Collider[] colliderA = Colliders (a), colliderB = Colliders (b);
		if (colliderA.Length == 0 || colliderB.Length == 0) return;
		if (colliderA.Concat (colliderB).Any (c => c.isTrigger)) {
			foreach (string message in new[] { "OnTriggerEnter", "OnTriggerStay" }) {
				a.SendMessage (message, colliderB[0]);
				b.SendMessage (message, colliderA[0]);
			}
		}
		else {
			a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b });
			b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a });
		}
	}

	static Collider[] Colliders (GameObject g) {
		return g.GetComponents<Collider> ().Where (c => c.enabled && g.activeInHierarchy).ToArray ();
	}

	static string Show (GameObject target) {
		List<string> lines = new List<string> { target.name + ": active=" + target.activeInHierarchy + ", position=" + target.transform.position };
		foreach (Component component in target.GetComponents<Component> ().Where (c => !(c is Transform))) {
			List<string> fields = new List<string> ();
			for (Type type = component.GetType (); type != typeof (Component); type = type.BaseType)
				fields.AddRange (type.GetFields (Members | BindingFlags.DeclaredOnly).Select (f => f.Name + "=" + Text (f.GetValue (component))));
			lines.Add ("  " + component.GetType ().Name + ": " + string.Join (", ", fields));
		}
		return string.Join ("\n", lines);
	}

	static string Text (object value) {
		if (value == null) return "null";
		if (value is string) return (string)value;
		if (value is UnityEngine.Object o) return o.name ?? o.GetType ().Name;
		if (value is IDictionary dictionary) return "{" + string.Join (", ", dictionary.Keys.Cast<object> ().Select (k => k + "=" + Text (dictionary[k]))) + "}";
		if (value is IEnumerable list) return "[" + string.Join (", ", list.Cast<object> ().Select (Text)) + "]";
		return Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
