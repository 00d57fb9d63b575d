using UnityEngine;

/// <summary>
/// Spins a wheel about its axle by speed degrees a second.
/// </summary>
public class TireSpin : MonoBehaviour {
	public float speed;

	void Update () {
		transform.Rotate(speed * Time.deltaTime, 0, 0);
	}
}
