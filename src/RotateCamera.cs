/*
 * Orbits this object around a fixed point at twenty degrees per second while active is true.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {
	public bool active = true;
	
	void Start () 
	{
	    
	}
	
	void Update () 
	{
		if (active) {
		    transform.RotateAround (new Vector3 (0f, -50f, 0f), Vector3.down, 20 * Time.deltaTime);
		}
	}
}
