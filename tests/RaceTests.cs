/*
 * Checks the race scene through World. World.Race builds a race at a chosen level and optionally a
 * chosen progress, after an optional change to the saved info, and World.Right gives the number of
 * the answer button that is right. The tests press answers, wait, or send GamePlay its NewLap and
 * SpeedUp messages directly. They then read labels, tween time scales, tyre speeds, sprite
 * colours, sounds, the log and what World.Stored reads back from the save. Each command's frames
 * run before the next assert, so the waits decide the moment a check happens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests {
	[Fact]
	public void RaceCountsDownAndARightAnswerSpeedsTheCarUp() {
		World.Begin("load GamePlay");
		// At level 1 the opponent's label reads Buddy at lap 1 of 10, and its car wears texture
		// "1".
		Assert.Equal("Buddy: 1/10", World.Label("Laps2"));
		Assert.Equal("obj_buddy", GameObject.Find("Challenger").GetComponent<UISprite>().spriteName);
		Assert.StartsWith("Hello Racer!", World.Label("Chat"));
		Assert.Equal("1", GameObject.Find("Car2/body").GetComponent<Renderer>().material.mainTexture.name);
		World.Do("press Start", "wait 1");
		Assert.Equal("4", World.Label("Countdown"));
		Assert.Null(GameObject.Find("Challenger"));
		Assert.True(GameObject.Find("GameMusic").audio.isPlaying);
		// Together with the 1 s before, this wait covers five seconds after Start, so the car is
		// moving at time scale 1 and the answer timer shows 10.
		World.Do("wait 4.1");
		Assert.Equal(1f, World.Tween("Car").timeScale);
		Assert.Equal("10", World.Label("Timer"));
		World.Do("press Answer" + World.Right(), "wait 0.1");
		Assert.Equal(2f, World.Tween("Car").timeScale);
		// Speed shows the time scale times ten, so 2 reads 20.
		Assert.Equal("20", World.Label("Speed"));
		Assert.Equal("4", World.Label("Coins"));
		Assert.True(GameObject.Find("Correct").audio.isPlaying);
		Assert.Equal("00:00:", World.Label("RaceTime").Substring(0, 6));
	}

	[Fact]
	public void QuestionsFollowTheLevel() {
		// These are the operators each level may ask: only + for levels 1 to 3, minus from 4,
		// times from 6 and divide from 9. The 60 questions must show every one of them and no
		// other.
		string[] kinds = {"+", "+", "+", "+-", "+-", "+-x", "+-x", "+-x", "+-x/", "+-x/"};
		for(int level = 1; level <= 10; level++) {
			World.Race(level);
			HashSet<char> seen = new HashSet<char>();
			for(int i = 0; i < 60; i++) {
				string[] q = World.Label("Question").Split(' ');
				int a = int.Parse(q[0]), b = int.Parse(q[2]);
				seen.Add(q[1][0]);
				// Addends stay within 5 per level, so at level 3 both are at most 15.
				if(q[1] == "+") Assert.True(a <= 5 * level && b <= 5 * level);
				if(q[1] == "-") Assert.True(a >= b);
				if(q[1] == "/") Assert.Equal(0, a % b);
				World.Right();
				World.Do("press Answer1", "wait 0.02");
			}
			Assert.Equal(kinds[level - 1], string.Concat("+-x/".Where(seen.Contains)));
		}
	}

	[Fact]
	public void RightAnswersSpeedUpBySecondsLeftAndSnapPastTen() {
		World.Race(setup: saved => saved.turboBoost = 2);
		int right = World.Right();
		World.Do("press Answer" + right);
		// With turboBoost 2, an answer given at once lifts 1 to 2.25, and one given about 3.1 s
		// later lifts 2.25 to 3.125.
		Assert.Equal(2.25f, World.Tween("Car").timeScale);
		Assert.True(GameObject.Find("Perfect").audio.isPlaying);
		Assert.Equal(Color.green, GameObject.Find("Answer" + right + "/Background").GetComponent<UISprite>().color);
		World.Do("wait 0.2");
		Assert.Equal(Color.white, GameObject.Find("Answer" + right + "/Background").GetComponent<UISprite>().color);
		World.Do("wait 2.9", "press Answer" + World.Right());
		Assert.Equal(3.125f, World.Tween("Car").timeScale);
		Assert.Equal("7", World.Label("Coins"));
		// Near ten the step changes: 9.5 becomes 10.01, and 10.995 becomes 11.
		World.Tween("Car").timeScale = 9.5f;
		World.Do("wait 0.04");
		World.Do("press Answer" + World.Right());
		Assert.Equal(10.01f, World.Tween("Car").timeScale);
		World.Tween("Car").timeScale = 10.995f;
		World.Do("wait 0.04");
		World.Do("press Answer" + World.Right());
		Assert.Equal(11f, World.Tween("Car").timeScale);
	}

	[Fact]
	public void WrongAnswersSlowByOneDownToOneUnlessAFreePassTakesThem() {
		World.Race(setup: saved => saved.freePass = 1);
		World.Tween("Car").timeScale = 3;
		// Right() % 5 + 1 always names another button than the right one, so 5 gives 1 and 2 gives
		// 3. The free pass takes this first wrong answer, and the speed stays 3.
		World.Do("press Answer" + (World.Right() % 5 + 1), "wait 0.04");
		Assert.Equal(3f, World.Tween("Car").timeScale);
		int wrong = World.Right() % 5 + 1;
		World.Do("press Answer" + wrong);
		Assert.Equal(2f, World.Tween("Car").timeScale);
		Assert.Equal(Color.red, GameObject.Find("Answer" + wrong + "/Background").GetComponent<UISprite>().color);
		Assert.True(GameObject.Find("Wrong").audio.isPlaying);
		// After 10.1 s with no answer the speed is down to 1, and a further wrong answer leaves it
		// there.
		World.Do("wait 10.1");
		Assert.Equal(1f, World.Tween("Car").timeScale);
		World.Do("press Answer" + (World.Right() % 5 + 1));
		Assert.Equal(1f, World.Tween("Car").timeScale);
	}

	[Fact]
	public void StartBoostSetsTheStartingSpeed() {
		World.Race(setup: saved => saved.startBoost = 2);
		Assert.Equal(2f, World.Tween("Car").timeScale);
		Assert.Equal(3000f, GameObject.Find("Car/tyre1").GetComponent<TireSpin>().speed);
		Assert.Equal(1500f, GameObject.Find("Car2/tyre1").GetComponent<TireSpin>().speed);
	}

	[Fact]
	public void OpponentFollowsProgressWithinTheLevel() {
		SavedInfo saved = World.Begin();
		saved.SetLevel(2);
		// Level 2 after four SetProgress calls loads opponent 2; level 1 after three loads
		// opponent 3.
		for(int i = 0; i < 4; i++) saved.SetProgress();
		World.Do("load GamePlay");
		Assert.Contains("Loading opponent 2", World.log.ToString());
		saved = World.Begin();
		for(int i = 0; i < 3; i++) saved.SetProgress();
		World.Do("load GamePlay");
		Assert.Contains("Loading opponent 3", World.log.ToString());
	}

	[Fact]
	public void SpeedUpRaisesTheOpponentToItsCapThenOnToTen() {
		World.Race(10, 1);
		GameObject game = GameObject.Find("GamePlay");
		// At level 10 with progress 1, a SpeedUp takes 7.95 only up to 8, the next goes on to 8.2,
		// and from 9.95 it stops at 10.
		World.Tween("Car2").timeScale = 7.95f;
		game.SendMessage("SpeedUp");
		Assert.Equal(8f, World.Tween("Car2").timeScale);
		game.SendMessage("SpeedUp");
		Assert.Equal(8.2f, World.Tween("Car2").timeScale);
		Assert.Equal(8.2f * 150, GameObject.Find("Car2/tyre1").GetComponent<TireSpin>().speed);
		World.Tween("Car2").timeScale = 9.95f;
		game.SendMessage("SpeedUp");
		Assert.Equal(10f, World.Tween("Car2").timeScale);
		Assert.DoesNotContain("Car2 Slowed", World.log.ToString());
	}

	[Fact]
	public void OpponentSlowsDownAtRandomOnEarlyLevels() {
		World.Race(1);
		GameObject game = GameObject.Find("GamePlay");
		// Slowdowns are random, so this test counts on at least one of 300 SpeedUp messages
		// slowing Car2, while the speed stays within 1 to 10 throughout.
		for(int i = 0; i < 300; i++) {
			game.SendMessage("SpeedUp");
			Assert.True(World.Tween("Car2").timeScale >= 1 && World.Tween("Car2").timeScale <= 10);
		}
		Assert.Contains("Car2 Slowed", World.log.ToString());
	}

	[Fact]
	public void WinningShowsThePanelAndSavesProgressAndCoins() {
		SavedInfo saved = World.Race();
		World.Do("press Answer" + World.Right(), "wait 0.1");
		// The message is sent by hand, so the win comes without driving the track.
		GameObject.Find("GamePlay").SendMessage("NewLap", 3);
		// Panels in view sit at the origin. Hidden ones sit at x 10000, as Winner does after a
		// loss.
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Winner").transform.position);
		Assert.True(World.Tween("Car2").killed);
		Assert.Equal(0f, GameObject.Find("Car2/tyre1").GetComponent<TireSpin>().speed);
		Assert.Null(GameObject.Find("Answer1"));
		Assert.Equal(1, World.Stored().progress);
		Assert.Equal(4, World.Stored().numCoins);
		Assert.True(saved.GetLevelData() > 0);
		World.Do("wait 3.1");
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Back").transform.position);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Continue").transform.position);
		Assert.Equal("Wow! You are fast.", World.Label("Chat"));
		Assert.NotNull(GameObject.Find("Chat").GetComponent<TypewriterEffect>());
	}

	[Fact]
	public void LosingTheRaceOnTheTrackKeepsNothing() {
		World.Race(10);
		// 40 s is 2000 frames, long enough at level 10 for Car2 to finish all ten laps first.
		World.Do("press Answer" + World.Right(), "wait 40");
		Assert.Equal("Professor E: 10/10", World.Label("Laps2"));
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Loser").transform.position);
		Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("Winner").transform.position);
		Assert.True(World.Tween("Car").killed && World.Tween("Car2").killed);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Back").transform.position);
		Assert.Equal("I hope you learned something from this loss.", World.Label("Chat"));
		Assert.Equal(0, World.Stored().progress);
		Assert.Equal(0, World.Stored().numCoins);
	}

	[Fact]
	public void RecordIsKeptOnlyWhenFasterAndContinueOnlyBeforeProgressThirty() {
		// The stored record of 0.05 is kept over this race's time, and progress 29 becomes 30,
		// after which Continue stays hidden.
		SavedInfo saved = World.Race(10, 29, record => record.SetLevelData(0.05f));
		GameObject.Find("GamePlay").SendMessage("NewLap", 3);
		World.Do("wait 3.1");
		Assert.Equal(0.05f, saved.GetLevelData());
		Assert.Equal(30, World.Stored().progress);
		Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("Continue").transform.position);
		Assert.Null(GameObject.Find("Record"));
	}

	[Fact]
	public void ButtonsAfterARaceRestartGoBackOrContinue() {
		SavedInfo saved = World.Race(1, 2);
		GameObject.Find("GamePlay").SendMessage("NewLap", 3);
		// Continue moves on to level 2, where the opponent is Betty.
		World.Do("wait 3.1", "press Continue", "wait 0.02");
		Assert.Equal(2, saved.GetLevel());
		Assert.Equal("Betty: 1/10", World.Label("Laps2"));
		World.Do("press Start", "wait 5.1");
		World.Do("press Restart");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Restart reloads GamePlay, and the player's car has no tween until Start is pressed
		// again.
		Assert.Null(World.Tween("Car"));
		World.Do("press Back");
		Assert.Equal("LevelSelect", Application.loadedLevelName);

		saved = World.Race(10, 29);
		GameObject.Find("GamePlay").SendMessage("NewLap", 3);
		// At progress 30, Continue leads to the Winner scene instead.
		World.Do("press Continue");
		Assert.Equal("Winner", Application.loadedLevelName);
	}

	[Fact]
	public void RaceStartShowsAnAd() {
		World.Begin("load GamePlay");
		Assert.Contains("Ad video shown for zone YOUR_ADCOLONY_ZONE_ID", World.log.ToString());
	}
}
