/*
 * Holds the player's saved state for the whole session. Awake loads it through SaveLoad, the
 * accessors change the in-memory copy, and Save writes every field back and saves. Update watches
 * for escape or backspace: it moves back one scene depending on the current scene name and saves,
 * or, from the main menu, saves and kills the process.
 */
using UnityEngine;

public class SavedInfo : MonoBehaviour 
{
	private int color;
	private int level = 1;
	private float[] levelData;
	private int progress;
	private bool mute;
	private SaveLoad save;
	private int _turboBoost;
	private int _startBoost;
	private int _freePass;
	private int _numCoins;
	private int _testvar;

	public int turboBoost 
	{
		get 
		{
			return _turboBoost;
		}
		set 
		{
			_turboBoost = value;
		}
	}

	public int startBoost 
	{
		get 
		{
			return _startBoost;
		}
		set 
		{
			_startBoost = value;
		}
	}

	public int freePass 
	{
		get 
		{
			return _freePass;
		}
		set 
		{
			_freePass = value;
		}
	}

	public int numCoins {
		get 
		{
			return _numCoins;
		}
		set 
		{
			_numCoins = value;
		}
	}

	void Awake() 
	{
		// Kept across scene loads so the loaded values and the back-key handling stay available in
		// every scene.
		DontDestroyOnLoad (this);

		levelData = new float[10];

		for (int i = 0; i < 10; i ++) 
		{
			levelData [i] = 0f;
		}

		save = new SaveLoad();
		save.Load();
		color = save.data.color;
		level = save.data.level;
		// Replaces the zeroed array built above, so its length comes from the loaded data.
		levelData = save.data.levelData;
		progress = save.data.progress;
		mute = save.data.mute;
		Debug.Log(mute);
		turboBoost = save.data.turboBooster;
		startBoost = save.data.quickStart;
		freePass = save.data.freePass;
		numCoins = save.data.numCoins;
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown("escape") || Input.GetKeyDown(KeyCode.Backspace)) 
		{
			if (Application.loadedLevelName == ("GamePlay"))
			{
				Destroy(GameObject.Find("GameMusic"));
				Destroy (GameObject.Find ("Correct"));
				Destroy (GameObject.Find ("Perfect"));
				Destroy (GameObject.Find ("Wrong"));
				Application.LoadLevel("LevelSelect");
				Save (); 
			}

			if (Application.loadedLevelName == ("LevelSelect")|| (Application.loadedLevelName == ("ColorPicker"))) 
			{   
				GameObject.Find("MenuMusic").audio.Stop();
				Application.LoadLevel ("MainMenu");
				Save (); 
			}

			if (Application.loadedLevelName == ("Winner")) 
			{
				Application.LoadLevel ("MainMenu");
				Save (); 
			}

			if (Application.loadedLevelName == ("MainMenu")) 
			{
				Save ();
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}
	}

	public void SetColor(int val) 
	{
		color = val;
	}

	public int GetColor() 
	{
		return color;
	}

	public void SetLevel(int val)
	{
		// Caps the level at 10 so that level - 1 stays within the ten level slots.
		if (val > 10) 
		{
			val = 10;
		}
		level = val;
	}

	public int GetLevel() 
	{
		return level;
	}

	public float GetLevelData()
	{
		// Level 3, for example, reads levelData[2].
		return levelData[level - 1];
	}

	public void SetLevelData(float val)
	{
		levelData[level - 1] = val;
	}

	public int GetProgress() 
	{
		return progress;
	}

	public void SetProgress() 
	{
		// Each call adds one only while progress is below three times the level, and progress
		// never passes 30. At level 2 it stops at 6.
		if ((level * 3) > progress) 
		{
			progress ++;
			if (progress > 30) 
			{
				progress = 30;
			}
		}
	}
	public bool GetMute() 
	{
		return mute;
	}

	public void ToggleMute() 
	{
		if (mute) 
		{
			mute = false;
		} 
		else 
		{
			mute = true;
		}
	}

	public void Save() 
	{
		save.data.color = color;
		save.data.level = level;
		// Assigns the array reference, so the saved data and this object share one array.
		save.data.levelData = levelData;
		save.data.progress = progress;
		save.data.mute = mute;
		save.data.turboBooster = turboBoost;
		save.data.quickStart = startBoost;
		save.data.freePass = freePass;
		save.data.numCoins = numCoins;
		save.Save();
	}
}
