// Stand-in for Simple Waypoint System's hoMove and its tween: no path is held. After StartMove the object
// walks forward along z at its tween's timeScale units a second, until the tween is killed.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Tweener tween;

	public void StartMove() {
		tween = new Tweener();
	}

	void Update() {
		if(tween != null && !tween.killed) transform.position.z += tween.timeScale * Time.deltaTime;
	}
}

public class Tweener {
	public float timeScale = 1;
	public bool killed;

	public void Kill() {
		killed = true;
	}
}
