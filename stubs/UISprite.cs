// Stand-in for NGUI's UISprite: holds the sprite's name, its alpha and its tint.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public float alpha = 1;
	public Color color = Color.white;
}
