/*
 * Runs one math race against a computer opponent, driven by a state machine in Update that moves
 * from Setup through Countdown into a loop of Start, which poses a question, and Play, which ticks
 * the timers and checks the answer. Start loads saved player data and wires up the UI objects, and
 * the race waits in Setup until SelectedAnswer receives the start button. The player car's speed
 * is its tween timeScale: correct answers raise it and wrong or timed-out ones lower it, while the
 * public SpeedUp raises the opponent's. The fields answer, correct, timer and startTime carry each
 * question from NewQuestion through Play into CheckAnswer. NewLap counts laps for both cars until
 * one passes lapGoal, then sets Win or Lose, stops the cars and, on a win, saves coins, best time
 * and progress.
 */
using UnityEngine;
using System.Collections;

public class GamePlay : MonoBehaviour {
	private int num1;
	private int num2;
	/// <summary>
	/// Button number from 1 to 5 that shows the right value. CheckAnswer compares the pressed
	/// button number to this, not the arithmetic result.
	/// </summary>
	private int correct;
	private int timer;
	/// <summary>
	/// Number of the pressed button, or -9999 while nothing is pressed. SelectedAnswer only writes
	/// it while it is -9999, so only the first press per question counts.
	/// </summary>
	private int answer;
	/// <summary>
	/// Laps of the player and the opponent. Both start at 1, and the race ends when either one
	/// exceeds lapGoal.
	/// </summary>
	private int lap;
	private int lap2;
	private int level;
	private int lapGoal;
	/// <summary>
	/// Reused for two things: first as the start of the 5-second countdown, then as the start of
	/// each question's 10-second timer.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Time the cars started moving. The race clock is now minus this value.
	/// </summary>
	private float raceTime;
	/// <summary>
	/// Value from 1 to 3 that picks the dialogue set and the opponent's speed cap.
	/// </summary>
	private int opponent;
	private float maxMPH;
	private float clock;

	private GameObject Car;
	private GameObject Car2;
	private GameObject Speed;
	private GameObject Timer;
	private GameObject Question;
	private GameObject Countdown;
	private GameObject Lap;
	private GameObject Lap2;
	private GameObject RaceTime;
	private GameObject Challenger;
	private GameObject Winner;
	private GameObject Loser;
	private GameObject Back;
	private GameObject Continue;
	private GameObject Record;
	private GameObject Correct;
	private GameObject Wrong;
	private GameObject Perfect;
	private GameObject Chat;
	private GameObject ChatBubble;
	private GameObject Racers;
	private GameObject Coins;

	private enum GameState {Setup, Countdown, Start, Play, Win, Lose}
	private GameState state;
	/// <summary>
	/// Turns a timeScale into the shown speed and the initial tire spin. For example, a timeScale
	/// of 2 shows as 20.
	/// </summary>
	private float baseSpeed = 10f;
	private Object[] textures;

	private string[] challenger;
	private string[] faces;

	private SavedInfo savedInfo;
	private int coinsTotal;
	/// <summary>
	/// Remaining wrong answers that do not slow the player's car.
	/// </summary>
	private int freePass;
	private float boostSpeed;
	private float startSpeed;

	public string appVersion = "1.0";
	public string appId  = string.Empty;
	public string zoneString = string.Empty;

	void Start () {
		state = GameState.Setup;
		// Every level, progress, color and bonus read depends on this object, so Setup and
		// AddBonuses must run after this lookup.
		savedInfo = GameObject.Find("Save").GetComponent("SavedInfo") as SavedInfo;
		Setup();
		AddBonuses();
		// Must run before Configure, because it overwrites appId and zoneString, replacing any
		// values set on the component.
		ConfigureZoneString();
		AdColony.Configure(appVersion, appId, zoneString);
		if(AdColony.IsVideoAvailable (zoneString))
		{
		AdColony.ShowVideoAd (zoneString);
	}
}
	public void ConfigureZoneString() {
		appId = "YOUR_ADCOLONY_APP_ID";
		zoneString = "YOUR_ADCOLONY_ZONE_ID";
	}



	// Update is called once per frame
	void Update () {
		// Only SelectedAnswer with button 99 leaves Setup. Win and Lose are final; their screens
		// come from the coroutines that NewLap starts.
		switch(state){
		case GameState.Setup:
			break;
		case GameState.Countdown:
			//Countdown until start
			PreRace();
			break;
		// Start lasts exactly one frame. CheckAnswer sets the state back to Start, so every answer
		// or timeout leads to a new question on the next frame.
		case GameState.Start:
			//start new question
			NewQuestion();
			state = GameState.Play;
			break;
		case GameState.Play:
			//play until question is answered
			//if answered correct speed up car
			//otherwise slow down or stop
			Play();
			break;
		case GameState.Win:
			break;
		case GameState.Lose:
			break;
		}

	}

	void Setup() {
		// Clears Answer1 to Answer5 so no numbers show while the opening dialogue is on screen.
		for(int x=1; x<=5; x++) {
			GameObject.Find ("Answer"+x).GetComponentInChildren<UILabel>().text = string.Empty;
		}

		Timer = GameObject.Find("Timer");
		Speed = GameObject.Find("Speed");
		Car = GameObject.Find("Car");
		Car2 = GameObject.Find("Car2");
		Question = GameObject.Find("Question");
		Countdown = GameObject.Find("Countdown");
		Lap = GameObject.Find("Laps");
		Lap2 = GameObject.Find("Laps2");
		RaceTime = GameObject.Find ("RaceTime");
		Challenger = GameObject.Find ("Challenger");
		Loser = GameObject.Find ("Loser");
		Winner = GameObject.Find ("Winner");
		Back = GameObject.Find ("Back");
		Continue = GameObject.Find ("Continue");
		Record = GameObject.Find ("Record");
		Correct = GameObject.Find ("Correct");
		Wrong = GameObject.Find ("Wrong");
		Perfect = GameObject.Find ("Perfect");
		Chat = GameObject.Find ("Chat");
		ChatBubble = GameObject.Find ("ChatBubble");
		Racers = GameObject.Find ("WhizChar_1");
		Coins = GameObject.Find ("Coins");

		// These panels are hidden by moving them far off screen rather than deactivating them.
		// NewLap and the win/lose coroutines show them by moving them back to the origin.
		Loser.transform.localPosition = new Vector3(10000,0,0);
		Winner.transform.localPosition = new Vector3(10000,0,0);
		Back.transform.localPosition = new Vector3(10000,0,0);
		Continue.transform.localPosition = new Vector3(10000,0,0);
		Record.active = false;

		// The level is expected to be between 1 and 10, because the challenger, faces, paint and
		// dialogue arrays are indexed with level-1.
		level = savedInfo.GetLevel();
		lap = 1;
		lap2 = 1;
		lapGoal = 10;
		// Example: at level 2 with progress 4, 4 is less than 6, so opponent = 4%3+1 = 2. Progress
		// 6 or more gives the third opponent.
		if(savedInfo.GetProgress() >= level*3) {
			opponent = 3;
		} else {
			opponent = (savedInfo.GetProgress() % 3) + 1;
		}
		// The opponent's speed cap is 6, 8 or 10 by opponent.
		maxMPH = 4+(opponent*2);

		Debug.Log ("Loading opponent "+opponent);

		challenger = new string[10];
		challenger[0] = "Buddy";
		challenger[1] = "Betty";
		challenger[2] = "Mike";
		challenger[3] = "Krissy";
		challenger[4] = "Chris";
		challenger[5] = "Doom";
		challenger[6] = "Breeze";
		challenger[7] = "Chris";
		challenger[8] = "Betty";
		challenger[9] = "Professor E";

		faces = new string[10];
		faces[0] = "obj_buddy";
		faces[1] = "obj_betty";
		faces[2] = "obj_mike";
		faces[3] = "obj_krissy";
		faces[4] = "obj_chris";
		faces[5] = "obj_doom";
		faces[6] = "obj_cool";
		faces[7] = "obj_chris";
		faces[8] = "obj_betty";
		faces[9] = "obj_professor";

		Lap.GetComponentInChildren<UILabel>().text = "Whiz Racer: "+lap+"/"+lapGoal;
		Lap2.GetComponentInChildren<UILabel>().text = challenger[level-1]+": "+lap2+"/"+lapGoal;
		Question.GetComponentInChildren<UILabel>().text = string.Empty;
		Timer.GetComponentInChildren<UILabel>().text = timer.ToString();

		// The saved color index selects from whatever order LoadAll returns the CarPaint textures
		// in.
		textures = Resources.LoadAll ("CarPaint", typeof(Texture2D));
		Renderer[] renders = Car.GetComponentsInChildren<Renderer>();
		Texture2D tex;
		foreach(Renderer rend in renders) {
			tex = (Texture2D) textures[savedInfo.GetColor()];
			// Renderers with "light" in their name keep their own material.
			if(!rend.name.Contains("light")) {
				rend.material.mainTexture = tex;
			}
		}

		renders = Car2.GetComponentsInChildren<Renderer>();
		// Fixed paint index per level for the opponent. For example, level 3 gives textures[5].
		int[] paint = {1, 4, 5, 2, 0, 8, 3, 0, 4, 6};
		int num = paint[level-1];
		Debug.Log ("Opponent Paint: "+num);
		foreach(Renderer rend in renders) {
			tex = (Texture2D) textures[num];
			if(!rend.name.Contains("light")) {
				rend.material.mainTexture = tex;
			}
		}

		Chat.GetComponentInChildren<UILabel>().text = string.Empty;
		string[] text = new string[10];
		// The opponent value picks a set of ten lines, and the level picks one line from that set.
		switch(opponent) {
		case 1:
			
			text[0] = "Hello Racer! My name is Buddy and I will be your first opponent. Let's see how well you can add.";
			text[1] = "Don't get too happy, anyone can beat Buddy. You will need to add faster to beat me!";
			text[2] = "It's time to race the Master!";
			text[3] = "I'm Lady Krissy. Let's race!";
			text[4] = "I hear that you are pretty smart mate. Let's have a go.";
			text[5] = "This is where things get very hard!";
			text[6] = "They call me Cool Breeze because I breeze through all of my math tests.";
			text[7] = "I have been studying hard mate. I won't lose this time!";
			text[8] = "It's you again?";
			text[9] = "You are doing very well, but you have to beat me to be a real Whiz Racer!";
			
			break;
		case 2:
			
			text[0] = "You will need 3 stars to go to the next level. Try to beat me again for another star.";
			text[1] = "I'll go faster this time.";
			text[2] = "You were lucky in the first race!";
			text[3] = "I never lose twice. Let's race again!";
			text[4] = "Let's have another go mate.";
			text[5] = "I'm going to make you cry!";
			text[6] = "I demand a rematch!";
			text[7] = "It's time to show you why they call me Incredible Chris";
			text[8] = "You are smart, but I'm brilliant!";
			text[9] = "You are almost there! This time I'll go a little faster and give you a challenge.";
			break;
			
		case 3:
			
			text[0] = "If you can beat me one more time you will have 3 stars.";
			text[1] = "Nobody can add faster than me!";
			text[2] = "If you win this time, you will be the Master.";
			text[3] = "I have to win this time.";
			text[4] = "Good luck!";
			text[5] = "You will not win!";
			text[6] = "This is my last chance.";
			text[7] = "I won't give up without a fight!";
			text[8] = "Prepare to see my best race ever.";
			text[9] = "This is the final race! Are you smart enough to win?";
			break;
		}
		Chat.GetComponentInChildren<UILabel>().text = text[level-1];
		Challenger.GetComponent<UISprite>().spriteName = faces[level-1];
	}

	IEnumerator FlashRecord() {
		// Flips the record marker every half second for as long as the coroutine keeps running.
		while(true) {
			if(Record.active) { Record.active = false; } else { Record.active = true; }
			yield return new WaitForSeconds(0.5f);
		}
	}

	void PreRace() {
		// Example: 2.3 s after startTime this gives 5-2 = 3. It reaches 0 after five full seconds.
		timer = 5 - Mathf.FloorToInt(Time.time - startTime);
		if(timer < 0) { timer = 0; }
		Countdown.GetComponentInChildren<UILabel>().text = timer.ToString();
		// At zero, both cars start and raceTime anchors the race clock. The player's car begins at
		// the start-boost timeScale, while the opponent's tires spin at baseSpeed.
		if(timer == 0) {
			Countdown.GetComponentInChildren<UILabel>().text = string.Empty;
			state = GameState.Start;
			raceTime = Time.time;
			Car.GetComponentInChildren<hoMove>().StartMove();
			Car2.GetComponentInChildren<hoMove>().StartMove();
			Car.GetComponentInChildren<hoMove>().tween.timeScale = GetStartBoost();
			SetTires1(baseSpeed*GetStartBoost());
			SetTires2(baseSpeed);
		}
	}

	void Play() {
		// The tween may not exist yet, so the speed label only updates once it does.
		if(Car.GetComponentInChildren<hoMove>().tween != null) {
			float speed = Car.GetComponentInChildren<hoMove>().tween.timeScale*baseSpeed;
			// Speeds up to 100 show as whole numbers, higher ones with one decimal. With timeScale
			// capped at 11, the highest shown speed is 110.0.
			if(speed <= 100f) {
				Speed.GetComponentInChildren<UILabel>().text = Mathf.FloorToInt(speed).ToString();
			} else {
				Speed.GetComponentInChildren<UILabel>().text = speed.ToString("F1");
			}
		}
		Lap.GetComponentInChildren<UILabel>().text = "Whiz Racer: "+lap+"/"+lapGoal;
		Lap2.GetComponentInChildren<UILabel>().text = challenger[level-1]+": "+lap2+"/"+lapGoal;
		clock = (Time.time - raceTime);
		// Formats the clock as minutes:seconds:hundredths. For example, 75.437 s shows as
		// 01:15:43.
		RaceTime.GetComponentInChildren<UILabel>().text = Mathf.FloorToInt(clock/60f).ToString ("00")+":"+Mathf.FloorToInt(clock%60).ToString ("00")+":"+Mathf.FloorToInt((clock%1)*100).ToString ("00");
		timer = 10 - Mathf.FloorToInt(Time.time - startTime);
		if(timer < 0) { timer = 0; }
		Timer.GetComponentInChildren<UILabel>().text = timer.ToString();
		// The answer is above 0 only after a button press. A timeout also calls CheckAnswer with
		// the answer still at -9999, which counts as wrong.
		if(answer > 0 || timer == 0) {
			CheckAnswer();
		}
	}

	void NewQuestion() {
		correct = 0;
		timer = 10;
		answer = -9999;

		int x = -9999;
		// The mix of operations grows with level: 1–3 add only, 4–5 add or subtract at even odds,
		// 6–8 add, subtract or multiply, and 9–10 all four. Random.Range with int arguments
		// excludes its maximum. A level outside 1–10 leaves x at -9999.
		switch(level) {
		case 1:
			x = Add();
			break;
		case 2:
			x = Add();
			break;
		case 3:
			x = Add();
			break;
		case 4:
			if(Random.Range (0,2) == 0) {
				x = Add ();
			} else {
				x = Subtract();
			}
			break;
		case 5:
			if(Random.Range (0,2) == 0) {
				x = Add ();
			} else {
				x = Subtract();
			}
			break;
		case 6:
			switch(Random.Range (0,3)) {
				case 0:
					x = Add ();
					break;
				case 1:
					x = Subtract ();
					break;
				case 2:
					x = Multiply ();
					break;
			}
			break;
		case 7:
			switch(Random.Range (0,3)) {
				case 0:
					x = Add ();
					break;
				case 1:
					x = Subtract ();
					break;
				case 2:
					x = Multiply ();
					break;
			}
			break;
		case 8:
			switch(Random.Range (0,3)) {
				case 0:
					x = Add ();
					break;
				case 1:
					x = Subtract ();
					break;
				case 2:
					x = Multiply ();
					break;
			}
			break;
		case 9:
			switch(Random.Range (0,4)) {
				case 0:
					x = Add ();
					break;
				case 1:
					x = Subtract ();
					break;
				case 2:
					x = Multiply ();
					break;
				case 3:
					x = Divide ();
					break;
			}
			break;
		case 10:
			switch(Random.Range (0,4)) {
				case 0:
					x = Add ();
					break;
				case 1:
					x = Subtract ();
					break;
				case 2:
					x = Multiply ();
					break;
				case 3:
					x = Divide ();
					break;
			}
			break;
		}
		// The operation method has already filled all five labels with decoys, so this overwrites
		// one random button from 1 to 5 with the true result.
		correct = Random.Range (1,6);
		GameObject.Find ("Answer"+correct).GetComponentInChildren<UILabel>().text = x.ToString();
		// Restarting the clock here makes Play's 10-second countdown begin when the question
		// appears.
		startTime = Time.time;
		answer = -9999;
		timer = 10;
	}

	int Add() {
		// Operands run from 0 to 5*level; for example, at level 2 each is 0–10. Decoys run from 0
		// to 20*level and are redrawn while equal to the result, so only the chosen button shows
		// the true sum.
		num1 = Random.Range (0,(5*level)+1);
		num2 = Random.Range (0,(5*level)+1);
		int r = num1+num2;
		Question.GetComponent<UILabel>().text = num1 +" + "+ num2 + " = ???";
		for(int x=1; x < 6; x++) {
			int y = Random.Range (0,(20*level)+1);
			while(y == r) {
				y = Random.Range (0,(20*level)+1);
			}
			GameObject.Find ("Answer"+x).GetComponentInChildren<UILabel>().text = y.ToString();
		}
		return r;
	}

	int Subtract() {
		// Example at level 5: num1 is 5–20 and num2 is 0–5. The lowest num1 always equals the
		// highest num2, so the difference is never negative. At level 4, num1 is 2–10 and num2 is
		// 0–2.
		num1 = Random.Range ((5*(level-3))/2,(10*(level-3))+1);
		num2 = Random.Range (0,((5*(level-3))/2)+1);
		int r = num1 - num2;
		Question.GetComponent<UILabel>().text = num1 +" - "+ num2 + " = ???";
		for(int x=1; x < 6; x++) {
			int y = Random.Range (0,((10*(level-3))/2)+1);
			while(y == r) {
				y = Random.Range (0,((10*(level-3))/2)+1);
			}
			GameObject.Find ("Answer"+x).GetComponentInChildren<UILabel>().text = y.ToString();
		}
		return r;
	}

	int Multiply() {
		// At level 6, num1 is 0–5 and num2 is 0–10, and the first decoy draw spans 0–25.
		num1 = Random.Range(0,(5*(level - 5))+1);
		num2 = Random.Range(0,10+(level-5));
		int r = num1*num2;
		Question.GetComponent<UILabel>().text = num1 +" x "+ num2 + " = ???";
		for(int x=1; x < 6; x++) {
			int y = Random.Range (0,((5*(level - 5))*(5*(level - 5)))+1);
			while(y == r) {
				y = Random.Range (0,10+(level - 5));
			}
			GameObject.Find ("Answer"+x).GetComponentInChildren<UILabel>().text = y.ToString();
		}
		return r;
	}

	int Divide() {
		// num1 is built as a multiple of num2, so the division is exact. At level 9, both divisor
		// and quotient are 1–10 and decoys are 1–19. At level 10, the ranges are 1–20 and 1–39.
		num2 = Random.Range(1,(10*(level - 8))+1);
		num1 = Random.Range(1,(10*(level - 8))+1)*num2;
		int r = num1 / num2;
		Question.GetComponent<UILabel>().text = num1 +" / "+ num2 + " = ???";
		for(int x=1; x < 6; x++) {
			int y = Random.Range (1,(10*(level - 8)*2));
			while(y == r) {
				y = Random.Range (1,(10*(level - 8)*2));
			}
			GameObject.Find ("Answer"+x).GetComponentInChildren<UILabel>().text = y.ToString();
		}
		return r;
	}

	void CheckAnswer() {
		Debug.Log ("Answered at "+Time.deltaTime+" Speed: "+Car.GetComponentInChildren<hoMove>().tween.timeScale);
		// Compares button numbers, so a timeout (-9999) always takes the wrong-answer branch.
		if(answer != correct) {
			// A free pass is used before any slowdown. Without one, the timeScale drops by 1 but
			// never below 1; for example, 1.5 goes to 0.5 and is clamped to 1.
			if(freePass <= 0) {
				Car.GetComponentInChildren<hoMove>().tween.timeScale = Car.GetComponentInChildren<hoMove>().tween.timeScale - 1;
			} else {
				freePass--;
			}
			if(Car.GetComponentInChildren<hoMove>().tween.timeScale < 1) {
				Car.GetComponentInChildren<hoMove>().tween.timeScale = 1;
			}
			Debug.Log ("Wrong Answer "+answer);
			Debug.LogWarning ("Right Answer was "+correct);
			Wrong.audio.Play();
			// A timeout has no pressed button to mark red.
			if(answer != -9999) {
				GameObject.Find ("Answer"+answer+"/Background").GetComponentInChildren<UISprite>().color = Color.red;
				StartCoroutine ("ClearAnswer");
			}
		} else {
			// Below 10, the gain is timer divided by GetTurboBoost. For example, timer 8 with
			// turboBoost 2 adds 8/8 = 1. A result over 10 is set to 10.01, so later correct
			// answers take this branch, adding 0.01 each up to the cap of 11.
			if(Car.GetComponentInChildren<hoMove>().tween.timeScale >= 10) {
				Car.GetComponentInChildren<hoMove>().tween.timeScale = Car.GetComponentInChildren<hoMove>().tween.timeScale + 0.01f;
				if(Car.GetComponentInChildren<hoMove>().tween.timeScale >= 11) { Car.GetComponentInChildren<hoMove>().tween.timeScale = 11; }
			} else {
				Car.GetComponentInChildren<hoMove>().tween.timeScale = Car.GetComponentInChildren<hoMove>().tween.timeScale + (timer/GetTurboBoost());
				Debug.Log (Car.GetComponentInChildren<hoMove>().tween.timeScale);
				if(Car.GetComponentInChildren<hoMove>().tween.timeScale > 10) { Car.GetComponentInChildren<hoMove>().tween.timeScale = 10.01f; }
			}
			// Timer is only above 9 while it still reads 10, meaning the answer came within the
			// first second.
			if(timer > 9) {
				Perfect.audio.Play(100);
			}
			Correct.audio.Play();
			Debug.Log ("Right Answer");
			GameObject.Find ("Answer"+answer+"/Background").GetComponentInChildren<UISprite>().color = Color.green;
			StartCoroutine ("ClearAnswer");
			// Coins are earned only for correct answers, as the ceiling of timer/3. Timer 10 earns
			// 4, timer 7 earns 3 and timer 1 earns 1.
			coinsTotal += CalculateCoins (timer);
			Coins.GetComponentInChildren<UILabel>().text = coinsTotal.ToString();
		}
		// The tire spin follows the new speed, and returning to Start poses the next question on
		// the next frame.
		SetTires1(Car.GetComponentInChildren<hoMove>().tween.timeScale);
		state = GameState.Start;
	}


	/// <summary>
	/// After a 0.2 s flash, resets all five backgrounds to white. GameObject.Find returns null for
	/// inactive objects, which is what the answers become once NewLap ends the race, hence the null
	/// check.
	/// </summary>
	IEnumerator ClearAnswer() {
		yield return new WaitForSeconds(0.2f);
		for(int x=1;x<6;x++) {
			GameObject obj = GameObject.Find("Answer"+x+"/Background");
			if(obj != null) {
				obj.GetComponentInChildren<UISprite>().color = Color.white;
			}
		}
	}

	/// <summary>
	/// After 3 seconds, shows the Back button, brings the challenger and chat back, and types out
	/// the level's taunt.
	/// </summary>
	IEnumerator GameLose() {
		yield return new WaitForSeconds(3f);
		Back.transform.localPosition = new Vector3(0,0,0);
		Challenger.SetActiveRecursively(true);
		Chat.SetActiveRecursively(true);
		ChatBubble.SetActiveRecursively(true);
		Chat.GetComponentInChildren<UILabel>().text = string.Empty;
		Chat.AddComponent("TypewriterEffect");
		string[] chat = new string[10];
		chat[0] = "Try again!";
		chat[1] = "They don't call me Brilliant for nothing.";
		chat[2] = "Who's the Master?";
		chat[3] = "Cool beans!";
		chat[4] = "The incredible Chris does it again!";
		chat[5] = "Don't start crying.";
		chat[6] = "I'm too fast for you!";
		chat[7] = "The incredible Chris does it again!";
		chat[8] = "They don't call me Brilliant for nothing.";
		chat[9] = "I hope you learned something from this loss.";
		Chat.GetComponentInChildren<UILabel>().text = chat[level-1];
	}

	IEnumerator GameWin() {
		yield return new WaitForSeconds(3f);
		Back.transform.localPosition = new Vector3(0,0,0);
		// Reads progress after NewLap has already called SetProgress for this win, so Continue
		// appears only while the updated progress is below 30.
		if(savedInfo.GetProgress() < 30) {
			Continue.transform.localPosition = new Vector3(0,0,0);
		}
		Challenger.SetActiveRecursively(true);
		Chat.SetActiveRecursively(true);
		ChatBubble.SetActiveRecursively(true);
		Chat.GetComponentInChildren<UILabel>().text = string.Empty;
		Chat.AddComponent("TypewriterEffect");
		string[] chat = new string[10];
		chat[0] = "Wow! You are fast.";
		chat[1] = "That was luck!";
		chat[2] = "I lost?";
		chat[3] = "I let you win.";
		chat[4] = "We will meet again!";
		chat[5] = "Good game!";
		chat[6] = "No! No! No!";
		chat[7] = "How is this possible?";
		chat[8] = "That was fun!";
		chat[9] = "Go Whiz Racer Go!";
		Chat.GetComponentInChildren<UILabel>().text = chat[level-1];
	}

	public void SpeedUp() {
		// Each call adds opponent*0.1. Below maxMPH the result is clamped to maxMPH; at or above
		// it, the value keeps growing up to 10. Example with opponent 2 and maxMPH 8: 7.95 rises
		// to 8.15 and is clamped to 8, and the next call gives 8.2.
		if(Car2.GetComponentInChildren<hoMove>().tween.timeScale >= maxMPH) {
			Car2.GetComponentInChildren<hoMove>().tween.timeScale = Car2.GetComponentInChildren<hoMove>().tween.timeScale + (opponent * 0.1f);
			if(Car2.GetComponentInChildren<hoMove>().tween.timeScale >= 10) { Car2.GetComponentInChildren<hoMove>().tween.timeScale = 10; }
		} else {
			Car2.GetComponentInChildren<hoMove>().tween.timeScale = Car2.GetComponentInChildren<hoMove>().tween.timeScale + (opponent * 0.1f);
			if(Car2.GetComponentInChildren<hoMove>().tween.timeScale > maxMPH) { Car2.GetComponentInChildren<hoMove>().tween.timeScale = maxMPH; }
		}

		// Random.Range(1,100) gives 1–99. At level 1, draws of 1–9 slow the car, a 9-in-99 chance;
		// at level 10 the threshold is 1, so the slowdown never fires.
		if(Random.Range(1,100) < (10-(level-1))) {
			Car2.GetComponentInChildren<hoMove>().tween.timeScale = Car2.GetComponentInChildren<hoMove>().tween.timeScale - 1;
			Debug.LogWarning("Car2 Slowed");
			if(Car2.GetComponentInChildren<hoMove>().tween.timeScale < 1) {
				Car2.GetComponentInChildren<hoMove>().tween.timeScale = 1;
			}
		}
		SetTires2 (Car2.GetComponentInChildren<hoMove>().tween.timeScale);
	}

	/// <summary>
	/// Lap crossings count only in Play, so crossings during the countdown, the one-frame Start
	/// state, or after the race ends are ignored.
	/// </summary>
	public void NewLap (int car) {
		if(state != GameState.Play) {
			return;
		}
		// Car codes 3 and 4 set that car's laps to 11, so the increment below reaches 12 and ends
		// the race at once.
		if(car==3) {
			car = 1;
			lap = 11;
		}
		if(car ==4) {
			car = 2;
			lap2 = 11;
		}
		if(car == 1) {
			lap++;
			Debug.Log("1Entering lap "+lap+" at "+Time.deltaTime+" Speed: "+Car.GetComponentInChildren<hoMove>().tween.timeScale);
			if(lap > lapGoal) {
				for(int x = 1;x<6;x++) {
					GameObject.Find ("Answer"+x).SetActiveRecursively(false);
				}
				Question.GetComponentInChildren<UILabel>().text = string.Empty;
				Timer.GetComponentInChildren<UILabel>().text = string.Empty;
				SetTires2 (0);
				Car2.GetComponentInChildren<hoMove>().tween.Kill();
				state = GameState.Win;
				Winner.transform.localPosition = new Vector3(0,0,0);
				StartCoroutine("GameWin");
				// A stored time of 0 means no record yet. Otherwise a lower clock replaces the
				// record and starts the blinking record marker.
				if(savedInfo.GetLevelData() == 0f || savedInfo.GetLevelData() > clock) {
					savedInfo.SetLevelData(clock);
					StartCoroutine("FlashRecord");
				}
				savedInfo.numCoins = savedInfo.numCoins + coinsTotal;
				savedInfo.SetProgress();
				savedInfo.Save ();
			}
		}
		if(car == 2) {
			lap2++;
			Debug.Log("2Entering lap "+lap2+" at "+Time.deltaTime+" Speed: "+Car2.GetComponentInChildren<hoMove>().tween.timeScale);
			// On a loss, both tweens are killed and nothing is written to savedInfo, so the coins
			// from this race are not kept.
			if(lap2 > lapGoal) {
				for(int x = 1;x<6;x++) {
					GameObject.Find ("Answer"+x).SetActiveRecursively(false);
				}
				Question.GetComponentInChildren<UILabel>().text = string.Empty;
				Timer.GetComponentInChildren<UILabel>().text = string.Empty;
				SetTires1 (0);
				SetTires2 (0);
				Car.GetComponentInChildren<hoMove>().tween.Kill();
				Car2.GetComponentInChildren<hoMove>().tween.Kill();
				state = GameState.Lose;
				Loser.transform.localPosition = new Vector3(0,0,0);
				StartCoroutine("GameLose");
				
			}
		}
	}

	/// <summary>
	/// Button 99 starts the countdown, and only while in Setup; it also resets startTime for
	/// PreRace. Other buttons are stored only during Play and only while no answer is pending.
	/// </summary>
	public void SelectedAnswer(int button) {
		Debug.Log ("button: "+button);
		switch(state) {
		case GameState.Setup:
			switch(button) {
			case 99:
				startTime = Time.time;
				state = GameState.Countdown;
				Challenger.SetActiveRecursively(false);
				Chat.SetActiveRecursively(false);
				ChatBubble.SetActiveRecursively(false);
				GameObject.Find ("GameMusic").audio.Play();
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
		if(state == GameState.Play) {
			if(answer == -9999) {
				answer = button;
			}
		}
	}

	/// <summary>
	/// Tire spin is 150 times the value passed; for example, a timeScale of 2 gives 300.
	/// </summary>
	void SetTires1(float val) {
		TireSpin[] spin1 = Car.GetComponentsInChildren<TireSpin>();
		foreach(TireSpin spin in spin1) {
			spin.speed = val * 150f;
		}
	}

	void SetTires2(float val) {
		TireSpin[] spin2 = Car2.GetComponentsInChildren<TireSpin>();
		foreach(TireSpin spin in spin2) {
			spin.speed = val * 150f;
		}
	}

	public int CalculateCoins(int timer) {
		float val = timer/3f;
		return Mathf.CeilToInt(val);
	}

	public void AddBonuses() {
		boostSpeed = GetTurboBoost();
		startSpeed = GetStartBoost();
		// The int is copied once per race, so the decrements in CheckAnswer do not change
		// savedInfo.freePass.
		freePass = GetFreePass();
	}

	float GetTurboBoost() {
		int x = savedInfo.turboBoost;
		// This is the divisor for the correct-answer gain, so a higher turboBoost gives a bigger
		// gain. For example, 0 gives 10 and 4 gives 6.
		float val = 10-x;
		Debug.Log (val);
		return val;
	}

	float GetStartBoost() {
		//goes up - small boost/bonus = 1.5, high boost/bonus = 2

		int x = savedInfo.startBoost;
		// A startBoost of 0 gives 1, so the player starts at normal speed.
		float val = 1+(x*0.5f);
		
		return val;
	}

	int GetFreePass() {
		//number of questions that don't slow it down
		//0 = 0, 1-3 are 1 -> 3
		return savedInfo.freePass;
	}
}
