/*
 * Each frame orbits this object around RotatePoint's position, about RotateVector, at Speed
 * degrees per second.
 */
using UnityEngine;

public class RotateAroundScript : MonoBehaviour {
	
	public Transform RotatePoint;
	public float Speed=1;
	public Vector3 RotateVector = new Vector3(0,1,0);
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
	
	}
}
