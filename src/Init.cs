using UnityEngine;

/// <summary>
/// Splash screen: shows the logo for about five seconds and then loads the main menu.
/// </summary>
public class Init : MonoBehaviour {
	float startTime;
	// Use this for initialization
	void Start () {
		Screen.SetResolution(1024,600,true,60);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float timer = 5 - Mathf.FloorToInt(Time.time - startTime);
		if(timer < 0) { timer = 0; }
		// LoadLevel is called on every frame until the scene changes, since the timer stays at 0.
		if(timer == 0) {
			GameObject.Find ("Logo").SetActiveRecursively(false);
			Application.LoadLevel("MainMenu");
		}
	}
}
