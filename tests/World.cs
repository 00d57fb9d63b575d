using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the world afresh at Splash, with its save in a new temporary folder, and drives it with the
// example's typed commands; Debug.Log lines go to log.
static class World {
	public static StringWriter log;

	public static SavedInfo Begin(params string[] commands) {
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		log = new StringWriter();
		Console.SetOut(log);
		Program.Start();
		Do(commands);
		return GameObject.Find("Save").GetComponent<SavedInfo>();
	}

	// A race at the level and progress given, after the setup, started and past its countdown, with a
	// question up.
	public static SavedInfo Race(int level = 1, int progress = 0, Action<SavedInfo> setup = null) {
		SavedInfo saved = Begin();
		saved.SetLevel(level);
		for(int i = 0; i < progress; i++) saved.SetProgress();
		if(setup != null) setup(saved);
		Do("load GamePlay", "press Start", "wait 5.1");
		return saved;
	}

	public static void Do(params string[] commands) {
		foreach(string command in commands) Assert.Equal(string.Empty, Program.Do(command));
	}

	public static string Label(string name) {
		return GameObject.Find(name).GetComponentInChildren<UILabel>().text;
	}

	public static Tweener Tween(string car) {
		return GameObject.Find(car).GetComponent<hoMove>().tween;
	}

	// The one answer button that shows the question's result.
	public static int Right() {
		string[] q = Label("Question").Split(' ');
		int a = int.Parse(q[0]), b = int.Parse(q[2]);
		int result = q[1] == "+" ? a + b : q[1] == "-" ? a - b : q[1] == "x" ? a * b : a / b;
		return Enumerable.Range(1, 5).Single(i => Label("Answer" + i) == result.ToString());
	}

	public static SaveData Stored() {
		SaveLoad save = new SaveLoad();
		save.Load();
		return save.data;
	}
}
