using UnityEngine;

/// <summary>
/// The player's car as GameController tracks it: its transform, its CarPlayer and its laps.
/// </summary>
public struct playerCar {
	public Transform tform;
	public CarPlayer cp;
	public int lap;
}
