// Stand-in for Unity's engine (UnityEngine), not Unity itself: its services and plain types as the game's
// scripts call them. Nothing is drawn or heard: renderers hold their texture, audio sources whether they play.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Application {
	static string dataPath;

	public static string loadedLevelName { get; internal set; }

	// The game's own folder under the user's application-data folder; tests point it elsewhere.
	public static string persistentDataPath {
		get {
			string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MathRacing");
			Directory.CreateDirectory(path);
			return path;
		}
		set { dataPath = value; }
	}

	public static void LoadLevel(string name) {
		Host.loads.Add(new System.Collections.Generic.KeyValuePair<string, bool>(name, false));
	}

	public static void LoadLevelAdditive(string name) {
		Host.loads.Add(new System.Collections.Generic.KeyValuePair<string, bool>(name, true));
	}
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
}

public enum KeyCode { Backspace, Escape }

public static class Input {
	/// <summary>
	/// Any name is accepted, and an unknown one is simply never down, unlike Unity, which throws
	/// for a key name it does not know.
	/// </summary>
	public static bool GetKeyDown(string name) {
		return Host.keys.Contains(name.ToLower());
	}

	public static bool GetKeyDown(KeyCode key) {
		return GetKeyDown(key.ToString());
	}
}

public struct Resolution {
	public int width;
	public int height;
	public int refreshRate;
}

public static class Screen {
	public static Resolution currentResolution;
	public static bool fullScreen;

	public static void SetResolution(int width, int height, bool full, int preferredRefreshRate) {
		currentResolution = new Resolution {width = width, height = height, refreshRate = preferredRefreshRate};
		fullScreen = full;
	}
}

public static class Debug {
	public static void Log(object message) {
		Console.WriteLine(message);
	}

	public static void LogWarning(object message) {
		Console.WriteLine("Warning: " + message);
	}
}

public static class Resources {
	// Each file under Resources/path beside the build, in name order, as an object named after the file.
	public static Object[] LoadAll(string path, Type systemTypeInstance) {
		return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
			.OrderBy(f => f, StringComparer.Ordinal)
			.Select(f => {
				Object obj = (Object) Activator.CreateInstance(systemTypeInstance);
				obj.name = Path.GetFileNameWithoutExtension(f);
				return obj;
			}).ToArray();
	}
}

public static class Random {
	static System.Random random = new System.Random();

	public static int Range(int min, int max) {
		return random.Next(min, max);
	}
}

public static class Mathf {
	public static int FloorToInt(float f) {
		return (int) Math.Floor(f);
	}

	public static int CeilToInt(float f) {
		return (int) Math.Ceiling(f);
	}
}

public struct Vector3 {
	public float x, y, z;
	public static readonly Vector3 down = new Vector3(0, -1, 0);

	public Vector3(float x, float y, float z) {
		this.x = x; this.y = y; this.z = z;
	}

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}
}

public struct Color {
	public float r, g, b, a;
	public static readonly Color red = new Color(1, 0, 0, 1);
	public static readonly Color green = new Color(0, 1, 0, 1);
	public static readonly Color white = new Color(1, 1, 1, 1);

	public Color(float r, float g, float b, float a) {
		this.r = r; this.g = g; this.b = b; this.a = a;
	}

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}
}

public class WaitForSeconds {
	internal float seconds;

	public WaitForSeconds(float seconds) {
		this.seconds = seconds;
	}
}

public class Texture : Object {
}

public class Texture2D : Texture {
}

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new Material();
}

public class AudioSource : Component {
	public bool isPlaying;

	public void Play() {
		isPlaying = true;
	}

	/// <summary>
	/// The delay is ignored and the source counts as playing at once, unlike Unity, which waits
	/// that many samples at 44.1 kHz before starting.
	/// </summary>
	public void Play(ulong delay) {
		isPlaying = true;
	}

	public void Stop() {
		isPlaying = false;
	}
}

public class Camera : Component {
	public static Camera mainCamera {
		// Returns the first active Camera with no tag check, unlike Unity, which looks for the
		// camera tagged MainCamera.
		get { return (Camera) Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); }
	}
}

}
