using System;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void SplashSetsTheScreenAndOpensTheMainMenuAfterFiveSeconds() {
		// 4.9 s is 245 frames of 0.02 s, still short of five seconds. The extra 0.2 s brings the
		// total to 255 frames, or 5.1 s.
		World.Begin("wait 4.9");
		GameObject logo = GameObject.Find("Logo");
		Assert.Equal(1024, Screen.currentResolution.width);
		Assert.Equal(600, Screen.currentResolution.height);
		Assert.Equal(60, Screen.currentResolution.refreshRate);
		Assert.True(Screen.fullScreen);
		Assert.Equal("Splash", Application.loadedLevelName);
		World.Do("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(logo.active);
	}

	[Fact]
	public void PickerCameraOrbitsTwentyDegreesASecondUntilStart() {
		World.Begin("load ColorPicker");
		Transform camera = Camera.mainCamera.transform;
		// The camera starts at (0, 0, -10), so its angle about the y axis through the origin
		// starts at pi.
		double before = Math.Atan2(camera.position.x, camera.position.z);
		World.Do("wait 1");
		double turned = (Math.Atan2(camera.position.x, camera.position.z) - before) * 180 / Math.PI;
		// Precision 1 rounds both sides to one decimal, so the turn over these 50 frames must come
		// to about 20 degrees.
		Assert.Equal(20, Math.Abs(turned), 1);
		Assert.Equal(0, camera.position.y, 3);
		Assert.Equal(10, Math.Sqrt(camera.position.x * camera.position.x + camera.position.z * camera.position.z), 3);
		World.Do("press Start");
		// Vector3 is a struct, so this is a copy, and the next assert compares its fields with the
		// later position.
		Vector3 stopped = camera.position;
		World.Do("wait 1");
		Assert.Equal(stopped, camera.position);
	}

	[Fact]
	public void ColourButtonsRepaintTheCarButNotItsLightsAndMoveTheCheck() {
		World.Begin("load ColorPicker");
		Assert.Equal("0", GameObject.Find("CarColor/body").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(1, GameObject.Find("Color1/Checkmark").GetComponent<UISprite>().alpha);
		Assert.True(GameObject.Find("MenuMusic").audio.isPlaying);
		World.Do("press Color3");
		// Color3 gives texture "2" and the starting colour gives "0", one below the button's
		// number.
		Assert.Equal("2", GameObject.Find("CarColor/body").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Null(GameObject.Find("CarColor/headlight").GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(1, GameObject.Find("Color3/Checkmark").GetComponent<UISprite>().alpha);
		Assert.Equal(0.01f, GameObject.Find("Color3/Background").GetComponent<UISprite>().alpha);
		Assert.Equal(0.01f, GameObject.Find("Color1/Checkmark").GetComponent<UISprite>().alpha);
		Assert.Equal(1, GameObject.Find("Color1/Background").GetComponent<UISprite>().alpha);
	}

	[Fact]
	public void StartDrivesTheCarOffAndSavesTheColour() {
		World.Begin("load ColorPicker", "press Color3");
		// Picking a colour alone does not yet change what is stored.
		Assert.Equal(0, World.Stored().color);
		World.Do("press Start", "wait 1");
		Assert.Null(Camera.mainCamera.GetComponent<SmoothLookAt>().target);
		Assert.False(Camera.mainCamera.GetComponent<RotateCamera>().active);
		Assert.True(GameObject.Find("CarColor").transform.position.z > 0.9f);
		Transform tyre = GameObject.Find("CarColor/tyre1").transform;
		Assert.Equal(1000, tyre.GetComponent<TireSpin>().speed);
		// 51 frames run here, one for press Start and 50 for wait 1, and each adds 20 degrees.
		Assert.Equal(1020, tyre.eulerAngles.x, 0);
		Assert.Equal(2, World.Stored().color);
		Assert.Null(GameObject.Find("ColorPicker/Start"));
	}

	[Fact]
	public void BackKeyLeavesEachSceneForTheOneBefore() {
		World.Begin("load GamePlay", "key escape");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		World.Do("key backspace");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		World.Do("load ColorPicker");
		AudioSource music = GameObject.Find("MenuMusic").audio;
		World.Do("key escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(music.isPlaying);
		World.Do("load Winner", "key escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
