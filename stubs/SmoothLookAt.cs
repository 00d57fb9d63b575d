// Stand-in for Standard Assets' SmoothLookAt: holds what the camera looks at; nothing is drawn to turn.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;
}
