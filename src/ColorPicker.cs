/*
 * Lets the player paint a car with one of the textures under Resources/CarPaint and then start it
 * driving. Button codes arrive through SelectedAnswer: 101 to 108 choose textures 0 to 7, and 99
 * starts the car and saves the chosen color.
 */
using UnityEngine;
using System;

public class ColorPicker : MonoBehaviour {

	GameObject Car;
	UnityEngine.Object[] textures;
	SavedInfo savedInfo;
	int color;
	
	void Awake () {
	savedInfo = GameObject.Find("Save").GetComponent("SavedInfo") as SavedInfo;
	
	// ApplyColor indexes this array by color, so color 7 reads the eighth texture loaded.
	textures = Resources.LoadAll("CarPaint",typeof(Texture2D));
	Car = GameObject.Find("CarColor");
	color = savedInfo.GetColor();
	ApplyColor();
	}
	
	// Use this for initialization
	void Start () {
	GameObject.Find("MenuMusic").audio.Play();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void SelectedAnswer(int button){
		switch(button){
		case 99: 
			// start
			Camera.mainCamera.GetComponentInChildren<SmoothLookAt>().target = null;
			Camera.mainCamera.GetComponentInChildren<RotateCamera>().active = false;
			Car.GetComponentInChildren<hoMove>().StartMove();
			TireSpin[] tires = Car.GetComponentsInChildren<TireSpin>();
			foreach(TireSpin t in tires) t.speed = 1000;
			savedInfo.SetColor(color);
			savedInfo.Save();
			break;
		case 101: 
			color = 0;
			ApplyColor();
			break;
		case 102:
			color = 1;
			ApplyColor();
			break;
		case 103:
			color = 2;
			ApplyColor();
			break;
		case 104:
			color = 3;
			ApplyColor();
			break;
		case 105:
			color = 4;
			ApplyColor();
			break;
		case 106:
			color = 5;
			ApplyColor();
			break;
		case 107:
			color = 6;
			ApplyColor();
			break;
		case 108:
			color = 7;
			ApplyColor();
			break;
		}
	}
	void ApplyColor(){
		Renderer[] r = Car.GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in r)
		{
			Texture2D file = textures[color] as Texture2D;
			// Renderers whose name contains light keep their own material.
			if(!rend.name.Contains("light")) rend.material.mainTexture = file;
		}
		}
}
