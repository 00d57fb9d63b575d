// Stand-in for Unity's engine (UnityEngine), not Unity itself: the host's side of it. The example and the
// tests name the scenes, start the world at a first scene, hold keys and run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	public const float deltaTime = 0.02f;
	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public float due;
	}

	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Component> components = new List<Component>();
	internal static List<Object> destroyed = new List<Object>();
	internal static List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
	internal static HashSet<string> keys = new HashSet<string>();
	static HashSet<string> nextKeys = new HashSet<string>();
	static List<Routine> routines = new List<Routine>();
	static List<MonoBehaviour> building;
	static long frames;

	// Starts the world afresh at the named scene.
	public static void Start(string scene) {
		objects.Clear(); components.Clear(); destroyed.Clear(); loads.Clear(); routines.Clear();
		keys.Clear(); nextKeys.Clear();
		frames = 0;
		Time.time = 0;
		Application.loadedLevelName = null;
		Screen.currentResolution = new Resolution();
		Screen.fullScreen = false;
		Load(scene, false);
	}

	// Builds the scene's objects, then wakes each new script; without additive, the objects that
	// DontDestroyOnLoad does not keep go first.
	public static void Load(string scene, bool additive) {
		if(!additive) {
			foreach(GameObject g in objects.Where(g => !Kept(g)).ToList()) Remove(g);
			Application.loadedLevelName = scene;
		}
		building = new List<MonoBehaviour>();
		scenes[scene]();
		List<MonoBehaviour> built = building;
		building = null;
		foreach(MonoBehaviour script in built) Call(script, "Awake");
	}

	// Holds the key down during the next frame.
	public static void Key(string name) {
		nextKeys.Add(name.ToLower());
	}

	public static void Frame() {
		frames++;
		Time.time = (float) (frames * (double) deltaTime);
		Time.deltaTime = deltaTime;
		keys = nextKeys;
		nextKeys = new HashSet<string>();
		foreach(MonoBehaviour script in Running().Where(s => !s.started).ToList()) {
			script.started = true;
			Call(script, "Start");
		}
		foreach(MonoBehaviour script in Running().Where(s => s.started).ToList()) {
			if(script.gameObject.activeInHierarchy) Call(script, "Update");
		}
		foreach(Routine routine in routines.ToList()) {
			if(!components.Contains(routine.owner)) {
				routines.Remove(routine);
			} else if(routine.due <= Time.time) {
				routines.Remove(routine);
				Resume(routine);
			}
		}
		foreach(Object obj in destroyed.ToList()) {
			if(obj is GameObject) Remove((GameObject) obj);
			else if(obj is Component) Detach((Component) obj);
		}
		destroyed.Clear();
		List<KeyValuePair<string, bool>> asked = loads.ToList();
		loads.Clear();
		foreach(KeyValuePair<string, bool> load in asked) Load(load.Key, load.Value);
		keys.Clear();
	}

	static IEnumerable<MonoBehaviour> Running() {
		return components.OfType<MonoBehaviour>().Where(s => s.gameObject.activeInHierarchy);
	}

	static bool Kept(GameObject g) {
		return g.kept || (g.transform.parent != null && Kept(g.transform.parent.gameObject));
	}

	static void Remove(GameObject g) {
		foreach(Transform child in g.transform.children.ToList()) Remove(child.gameObject);
		g.transform.parent = null;
		objects.Remove(g);
		foreach(Component c in g.components.ToList()) Detach(c);
	}

	static void Detach(Component c) {
		c.gameObject.components.Remove(c);
		components.Remove(c);
	}

	internal static void Added(Component c) {
		components.Add(c);
		MonoBehaviour script = c as MonoBehaviour;
		if(script == null) return;
		if(building != null) building.Add(script);
		else Call(script, "Awake");
	}

	internal static void Resume(Routine routine) {
		if(!routine.steps.MoveNext()) return;
		WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
		routine.due = Time.time + (wait == null ? 0 : wait.seconds);
		routines.Add(routine);
	}

	// Calls the script's method of that name, public or not, with the value where it takes one.
	internal static void Call(MonoBehaviour script, string name, object value = null) {
		MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(method == null) return;
		object[] args = method.GetParameters().Length == 1 ? new object[] {value} : null;
		method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

}
