using UnityEngine;

/// <summary>
/// Turns its object smoothly toward target each frame; with no target it keeps its rotation.
/// </summary>
public class SmoothLookAt : MonoBehaviour {
	
	public Transform target;
	public float damping = 6;
	
	void Update () {
		if (target == null) return;
		// Each frame covers deltaTime × damping of the angle left, so larger damping turns faster.
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
}
