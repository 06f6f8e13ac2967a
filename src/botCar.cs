using UnityEngine;

/// <summary>
/// A bot car as GameController tracks it: its transform, its CarAI and its laps.
/// </summary>
public struct botCar {
	public Transform tform;
	public CarAI ai;
	public int lap;
}
