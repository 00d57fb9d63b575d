// Starts the game at Splash and reads typed commands, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program {
	/// <summary>
	/// This text is returned for an unknown command and for a wait whose argument is not a number,
	/// so a bad line prints it instead of failing.
	/// </summary>
	public const string Help = "commands: wait S | press NAME | key NAME | load SCENE | show";

	public static void Main() {
		Start();
		string line;
		while((line = Console.ReadLine()) != null) {
			if(line.Trim().Length == 0) continue;
			string output = Do(line);
			if(output.Length > 0) Console.WriteLine(output);
		}
	}

	/// <summary>
	/// Scenes must be registered first, because Host.Start loads Splash by calling its builder from
	/// Host.scenes.
	/// </summary>
	public static void Start() {
		Scenes.Register();
		Host.Start("Splash");
	}

	public static string Do(string line) {
		// Splitting into at most two parts keeps the rest of the line as one argument, so "press
		// Color3/Checkmark" gives the command press and the path Color3/Checkmark.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch(words[0]) {
		case "wait":
			double seconds;
			if(!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return Help;
			// Time moves only in frames of Host.deltaTime, 0.02 s, so the seconds are rounded to a
			// frame count. Wait 4.9 runs 245 frames, and zero, negative or very small waits run
			// none.
			for(long n = (long) Math.Round(seconds / Host.deltaTime); n > 0; n--) Host.Frame();
			return string.Empty;
		case "press":
			GameObject button = GameObject.Find(arg);
			if(button == null) return "no active object " + arg;
			// A press is a down and then an up, sent only to the scripts on that one object. The
			// frame after it lets any loads and destroys the scripts asked for take effect.
			button.SendMessage("OnPress", true);
			button.SendMessage("OnPress", false);
			Host.Frame();
			return string.Empty;
		case "key":
			Host.Key(arg);
			Host.Frame();
			return string.Empty;
		case "load":
			// Host.Load indexes the scene table directly, so an unknown name is caught here
			// instead of throwing.
			if(!Host.scenes.ContainsKey(arg)) return "no scene " + arg;
			Host.Load(arg, false);
			Host.Frame();
			return string.Empty;
		case "show":
			return Show();
		}
		return Help;
	}

	static string Show() {
		Resolution mode = Screen.currentResolution;
		StringBuilder text = new StringBuilder();
		text.Append("scene " + Application.loadedLevelName + ", screen " + mode.width + "x" + mode.height + " " + mode.refreshRate + " Hz" + (Screen.fullScreen ? " full screen" : string.Empty));
		// Each active object gets one line, indented two spaces per ancestor, with its position
		// and whatever Describe makes of its components.
		foreach(GameObject obj in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			text.Append("\n");
			string shown = string.Join(", ", obj.GetComponents<Component>().Select(Describe).Where(s => s != null));
			for(Transform t = obj.transform.parent; t != null; t = t.parent) text.Append("  ");
			text.Append(obj.name + " " + obj.transform.position + (shown.Length > 0 ? ": " + shown : string.Empty));
		}
		return text.ToString();
	}

	/// <summary>
	/// Gives a short state for the component kinds the game shows and null for every other kind,
	/// such as Transform, which the Where in Show drops.
	/// </summary>
	static string Describe(Component c) {
		if(c is UILabel) return "label \"" + ((UILabel) c).text + "\"";
		if(c is UISprite) {
			UISprite sprite = (UISprite) c;
			return "alpha " + sprite.alpha.ToString(CultureInfo.InvariantCulture) + " " + sprite.color + (sprite.spriteName == null ? string.Empty : " sprite " + sprite.spriteName);
		}
		if(c is Renderer) {
			Texture texture = ((Renderer) c).material.mainTexture;
			return "texture " + (texture == null ? "own" : texture.name);
		}
		if(c is AudioSource) return ((AudioSource) c).isPlaying ? "playing" : "silent";
		if(c is TireSpin) return "tyre spin " + ((TireSpin) c).speed.ToString(CultureInfo.InvariantCulture);
		if(c is hoMove) {
			Tweener tween = ((hoMove) c).tween;
			return tween == null ? "parked" : tween.killed ? "stopped" : "time scale " + tween.timeScale.ToString(CultureInfo.InvariantCulture);
		}
		if(c is RotateCamera) return ((RotateCamera) c).active ? "turning" : "still";
		if(c is SmoothLookAt) {
			Transform target = ((SmoothLookAt) c).target;
			return "looking at " + (target == null ? "nothing" : target.name);
		}
		return null;
	}
}
