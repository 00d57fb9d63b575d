/*
 * Checks that a save made in one run is read back after a fresh start from Splash, and that level
 * and progress are capped and mute toggles.
 */
using UnityEngine;
using Xunit;

public class SaveTests {
	[Fact]
	public void WhatOneRunSavesTheNextLoads() {
		SavedInfo saved = World.Begin();
		Assert.Equal(1, saved.GetLevel());
		Assert.Equal(0f, saved.GetLevelData());
		saved.SetColor(5);
		saved.SetLevel(4);
		saved.SetLevelData(12.5f);
		saved.SetProgress();
		saved.ToggleMute();
		saved.turboBoost = 1;
		saved.startBoost = 2;
		saved.freePass = 3;
		saved.numCoins = 40;
		World.Do("load MainMenu");
		// Loading MainMenu must leave this same component in place.
		Assert.Same(saved, GameObject.Find("Save").GetComponent<SavedInfo>());
		saved.Save();

		Host.Start("Splash");
		SavedInfo loaded = GameObject.Find("Save").GetComponent<SavedInfo>();
		// A fresh start gives a new instance, so the values below come from what Save wrote.
		Assert.NotSame(saved, loaded);
		Assert.Equal(new object[] {5, 4, 12.5f, 1, true, 1, 2, 3, 40}, new object[] {loaded.GetColor(), loaded.GetLevel(),
			loaded.GetLevelData(), loaded.GetProgress(), loaded.GetMute(), loaded.turboBoost, loaded.startBoost, loaded.freePass, loaded.numCoins});
	}

	[Fact]
	public void LevelAndProgressStayInBoundsAndMuteToggles() {
		SavedInfo saved = World.Begin();
		for(int i = 0; i < 5; i++) saved.SetProgress();
		// Five calls at level 1 leave 3, and forty at level 10 leave 30, so the cap is three times
		// the level.
		Assert.Equal(3, saved.GetProgress());
		saved.SetLevel(12);
		Assert.Equal(10, saved.GetLevel());
		for(int i = 0; i < 40; i++) saved.SetProgress();
		Assert.Equal(30, saved.GetProgress());
		saved.ToggleMute();
		saved.Save();
		// Reads the stored file directly rather than the live component.
		Assert.True(World.Stored().mute);
		saved.ToggleMute();
		Assert.False(saved.GetMute());
	}
}
