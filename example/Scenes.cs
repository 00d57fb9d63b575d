// The host's part of the game: the objects of each scene that the scripts look up, as the engine's scene
// files would hold them, and the track's waypoints.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Each builder only creates objects, and Host.Load wakes their scripts after it returns.
	/// Scenes whose objects no script looks up get an empty builder, so loading them works but adds
	/// nothing.
	/// </summary>
	public static void Register() {
		Host.scenes["Splash"] = () => {
			// Scripts wake in the order they are added, so SavedInfo on Save wakes before Init on
			// Splash.
			Add("Save", null, typeof(SavedInfo));
			Add("Logo", null);
			Add("Splash", null, typeof(Init));
		};
		Host.scenes["MainMenu"] = () => { };
		Host.scenes["Winner"] = () => { };
		Host.scenes["LevelSelect"] = () => Add("MenuMusic", null, typeof(AudioSource));
		Host.scenes["ColorPicker"] = ColorPickerScene;
		Host.scenes["GamePlay"] = GamePlayScene;
		for(int level = 1; level <= 10; level++) Host.scenes["Level" + level] = () => { };
	}

	static void ColorPickerScene() {
		Add("MenuMusic", null, typeof(AudioSource));
		GameObject car = Car("CarColor");
		// The camera is placed 10 units behind the car at the origin and aimed at it; the picker
		// tests check that it keeps that distance.
		GameObject camera = Add("Camera", null, typeof(Camera), typeof(SmoothLookAt), typeof(RotateCamera));
		camera.transform.position = new Vector3(0, 0, -10);
		camera.GetComponent<SmoothLookAt>().target = car.transform;
		GameObject picker = Add("ColorPicker", null, typeof(ColorPicker));
		// There are eight buttons, each with its own Background and Checkmark, found by paths such
		// as Color3/Checkmark.
		for(int i = 1; i <= 8; i++) {
			GameObject button = Add("Color" + i, picker, typeof(Answers));
			Add("Background", button, typeof(UISprite));
			Add("Checkmark", button, typeof(UISprite));
		}
		Add("Start", picker, typeof(Answers));
	}

	static void GamePlayScene() {
		// The answers and Start hang under GamePlay, so paths such as Answer2/Background resolve
		// to these.
		GameObject game = Add("GamePlay", null, typeof(GamePlay));
		for(int i = 1; i <= 5; i++) {
			GameObject answer = Add("Answer" + i, game, typeof(Answers));
			Add("Label", answer, typeof(UILabel));
			Add("Background", answer, typeof(UISprite));
		}
		Add("Start", game, typeof(Answers));
		foreach(string name in new[] {"Timer", "Speed", "Countdown", "Laps", "Laps2", "RaceTime", "Coins", "Chat", "Question"}) {
			Add(name, null, typeof(UILabel));
		}
		Add("Challenger", null, typeof(UISprite));
		foreach(string name in new[] {"ChatBubble", "Winner", "Loser", "Record", "WhizChar_1"}) Add(name, null);
		foreach(string name in new[] {"Back", "Continue", "Restart"}) Add(name, null, typeof(Answers));
		// The car number is set before the scene's scripts wake, since Host.Load holds back Awake
		// until the builder ends.
		Car("Car").AddComponent<Track>().car = 1;
		Car("Car2").AddComponent<Track>().car = 2;
		foreach(string name in new[] {"Correct", "Wrong", "Perfect", "GameMusic"}) Add(name, null, typeof(AudioSource));
	}

	static GameObject Car(string name) {
		GameObject car = Add(name, null, typeof(hoMove));
		Add("body", car, typeof(Renderer));
		Add("headlight", car, typeof(Renderer));
		for(int i = 1; i <= 4; i++) Add("tyre" + i, car, typeof(TireSpin));
		return car;
	}

	/// <summary>
	/// The GameObject constructor adds the Transform first, so the given components follow it in
	/// order.
	/// </summary>
	static GameObject Add(string name, GameObject parent, params Type[] components) {
		GameObject obj = new GameObject(name);
		if(parent != null) obj.transform.parent = parent.transform;
		foreach(Type type in components) obj.AddComponent(type);
		return obj;
	}
}

// The race track's waypoints, as they message GamePlay: each lap that Car walks sends NewLap(1), each lap
// of Car2 NewLap(2), and each of Car2's waypoints SpeedUp.
public class Track : MonoBehaviour {
	/// <summary>
	/// A lap of 8 units holds four waypoints of 2, so Car2 sends four SpeedUp messages for each
	/// NewLap.
	/// </summary>
	public const float lapLength = 8, waypointLength = 2;
	public int car;
	int laps, waypoints;

	void Update() {
		GameObject game = GameObject.Find("GamePlay");
		// Each loop catches up on every boundary passed since the last frame. If z goes from 1.9
		// to 4.1 in one frame, waypoints goes from 0 to 2 and SpeedUp is sent twice.
		for(; car == 2 && transform.position.z >= (waypoints + 1) * waypointLength; waypoints++) game.SendMessage("SpeedUp");
		for(; transform.position.z >= (laps + 1) * lapLength; laps++) game.SendMessage("NewLap", car);
	}
}
