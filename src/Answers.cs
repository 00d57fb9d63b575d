/*
 * Handles presses on menu and game buttons, choosing what to do by the pressed object's own name.
 * Answer and color buttons send a code up to a parent's SelectedAnswer. Navigation buttons destroy
 * the audio objects and load scenes. Persisted state is read and saved through the SavedInfo found
 * on the object named Save.
 */
using UnityEngine;

public class Answers : MonoBehaviour
{

	SavedInfo savedInfo;
	
	void Awake()
	{
		// Needs a scene object named Save that carries SavedInfo, because the other methods read
		// it.
		savedInfo = GameObject.Find("Save").GetComponent("SavedInfo") as SavedInfo;
	}
	void Start()
	{
		if(Application.loadedLevelName == "ColorPicker")
		{
			// Saved colors run from 0 to 7 while the buttons are named Color1 to Color8, so 1 is
			// added.
			Select(savedInfo.GetColor()+1);
		}
	}
	void Update()
	{
		if(savedInfo == null) return;
	}

	void Unselect ()
	{
		for(int i = 1; i < 9; i++)
		{
		GameObject.Find("Color"+i).transform.FindChild("Background").GetComponent<UISprite>().alpha = 1;
		GameObject.Find("Color"+i).transform.FindChild("Checkmark").GetComponent<UISprite>().alpha = 0.01f;
		}
	}
	
	void Select (int c)
	{
		Unselect ();
		GameObject.Find("Color"+c).transform.FindChild("Background").GetComponent<UISprite>().alpha = 0.01f;
		GameObject.Find("Color"+c).transform.FindChild("Checkmark").GetComponent<UISprite>().alpha = 1;
		
	}
	
	void OnPress (bool press)
	{
		// Only a press down does anything, not the release.
		if (press == false) return;
		
		for(int i=1;i<6;i++)
		{
			if(gameObject.name.Contains("Answer"+i))
				SendMessageUpwards("SelectedAnswer", i );			
		}
		
		if(gameObject.name == "Start" || gameObject.name == "Select")
		{
			SendMessageUpwards("SelectedAnswer", 99 );
			gameObject.SetActiveRecursively(false);
		}

		if(gameObject.name == "Restart")
		{
			DestroyObject(GameObject.Find("GameMusic"));
			DestroyObject(GameObject.Find("Correct"));
			DestroyObject(GameObject.Find("Perfect"));
			DestroyObject(GameObject.Find("Wrong"));
			
			Application.LoadLevel(Application.loadedLevelName);
			// Reloading the current scene clears it, and then the level scene is added on top, for
			// example Level4.
			Application.LoadLevelAdditive("Level" + savedInfo.GetLevel());
		}
		
		if(gameObject.name == "Back" || gameObject.name == "Exit")
		{
			DestroyObject(GameObject.Find("GameMusic"));
			DestroyObject(GameObject.Find("Correct"));
			DestroyObject(GameObject.Find("Perfect"));
			DestroyObject(GameObject.Find("Wrong"));
			
			Application.LoadLevel("LevelSelect");
		}
		
		if(gameObject.name == "Continue")
		{
			DestroyObject(GameObject.Find("GameMusic"));
			DestroyObject(GameObject.Find("Correct"));
			DestroyObject(GameObject.Find("Perfect"));
			DestroyObject(GameObject.Find("Wrong"));
			
			// Each level takes three progress points, so progress 7 gives 7/3+1 = 3, and a result
			// above 10 loads Winner.
			int nextLevel = savedInfo.GetProgress()/3+1;
			if(nextLevel > 10)
			{
				Application.LoadLevel("Winner");
			}
			else
			{
				savedInfo.SetLevel(nextLevel);
				Application.LoadLevel(Application.loadedLevelName);
				Application.LoadLevelAdditive("Level" + savedInfo.GetLevel());
			}
		}
		
		
		for(int i=1;i<9;i++)
		{
			if(gameObject.name.Contains("Color"+i))
			{
				Select (i);
				SendMessageUpwards("SelectedAnswer", 100 + i );
			}
		}
		
		savedInfo.Save();
		
	}
	
}
