// Stand-in for Unity's engine (UnityEngine), not Unity itself: the objects and components that the game's
// scripts, the example and the tests call. A transform holds one position, used as world and local alike.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }

	public static void Destroy(Object obj) {
		if(obj != null) Host.destroyed.Add(obj);
	}

	public static void DestroyObject(Object obj) {
		Destroy(obj);
	}

	public static void DontDestroyOnLoad(Object target) {
		GameObject g = target as GameObject ?? ((Component) target).gameObject;
		g.kept = true;
	}

	public static Object[] FindObjectsOfType(Type type) {
		return Host.objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => new Object[] {g}.Concat(g.components))
			.Where(type.IsInstanceOfType).ToArray();
	}
}

public class GameObject : Object {
	public Transform transform;
	internal List<Component> components = new List<Component>();
	internal bool kept;
	public bool active = true;

	public GameObject(string name) {
		this.name = name;
		Host.objects.Add(this);
		transform = AddComponent<Transform>();
	}

	public bool activeInHierarchy {
		get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public AudioSource audio {
		get { return GetComponent<AudioSource>(); }
	}

	public static GameObject Find(string path) {
		string[] names = path.Split('/');
		foreach(GameObject g in Host.objects) {
			Transform t = g.transform;
			int i = names.Length - 1;
			while(i >= 0 && t != null && t.name == names[i]) { t = t.parent; i--; }
			if(i < 0 && g.activeInHierarchy) return g;
		}
		return null;
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach(Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
	}

	public Component AddComponent(Type type) {
		Component c = (Component) Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		Host.Added(c);
		return c;
	}

	public T AddComponent<T>() where T : Component {
		return (T) AddComponent(typeof(T));
	}

	public Component AddComponent(string className) {
		return AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
			.First(t => t.Name == className && typeof(Component).IsAssignableFrom(t)));
	}

	public Component GetComponent(string type) {
		return components.FirstOrDefault(c => c.GetType().Name == type);
	}

	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	public T[] GetComponents<T>() where T : Component {
		return components.OfType<T>().ToArray();
	}

	public T GetComponentInChildren<T>() where T : Component {
		return GetComponentsInChildren<T>().FirstOrDefault();
	}

	/// <summary>
	/// Inactive children are searched too, unlike Unity, which skips them unless told to include
	/// them.
	/// </summary>
	public T[] GetComponentsInChildren<T>() where T : Component {
		return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
	}

	// Calls the method, with the value where it takes one, on every script of this object.
	public void SendMessage(string methodName, object value = null) {
		// A message that no script answers is silently dropped, unlike Unity, where the default
		// RequireReceiver option logs an error.
		foreach(MonoBehaviour script in GetComponents<MonoBehaviour>()) Host.Call(script, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject;

	public override string name {
		get { return gameObject.name; }
		set { gameObject.name = value; }
	}

	public Transform transform {
		get { return gameObject.transform; }
	}

	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}

	public T GetComponentInChildren<T>() where T : Component {
		return gameObject.GetComponentInChildren<T>();
	}

	public void SendMessageUpwards(string methodName, object value = null) {
		for(Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
	}
}

public class Transform : Component {
	public Vector3 position;
	public Vector3 eulerAngles;
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Vector3 localPosition {
		get { return position; }
		set { position = value; }
	}

	public Transform parent {
		get { return parentTransform; }
		set {
			if(parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if(value != null) value.children.Add(this);
		}
	}

	public Transform FindChild(string name) {
		return children.FirstOrDefault(t => t.name == name);
	}

	public void Rotate(float xAngle, float yAngle, float zAngle) {
		// The angles simply add up with no wrap into 0 to 360, unlike Unity's eulerAngles, so a
		// tyre turning 1000 degrees a second reads 1020 after 51 frames.
		eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
	}

	// Turns the position by angle degrees about the axis through point (Rodrigues' formula).
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		// Only the position moves, unlike Unity's RotateAround, which also turns the object's own
		// rotation.
		double a = angle * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
		double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
		double kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
		double vx = position.x - point.x, vy = position.y - point.y, vz = position.z - point.z;
		double dot = (kx * vx + ky * vy + kz * vz) * (1 - cos);
		position = new Vector3(
			(float) (point.x + vx * cos + (ky * vz - kz * vy) * sin + kx * dot),
			(float) (point.y + vy * cos + (kz * vx - kx * vz) * sin + ky * dot),
			(float) (point.z + vz * cos + (kx * vy - ky * vx) * sin + kz * dot));
	}
}

public class MonoBehaviour : Component {
	internal bool started;

	// Runs the named coroutine of this script to its first yield at once; the frame loop resumes it.
	public void StartCoroutine(string methodName) {
		MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Host.Resume(new Host.Routine {owner = this, steps = (System.Collections.IEnumerator) method.Invoke(this, null)});
	}
}

}
