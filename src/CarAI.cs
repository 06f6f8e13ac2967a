using UnityEngine;

public class CarAI : CarEngine {
	public int cnp;
	private int pnp;
	public GameController gc;
	private Transform[] navPoints;
	private float stayTimer;
	public float stayTime=3;

	public override void Awake () {
		// needs to know which navigation points to move towards
		navPoints = GameController.NavPoints;
		// run the rest of Awake()
		base.Awake();
	}
	public override void Start() {
		// run the rest of the Start() function
		base.Start();
		boost = 1;
	}
	
	public override void Update (){
		// begin driving towards the next nav point
		Vector3 bearingToWaypoint = transform.InverseTransformPoint (navPoints [cnp].position);
		float bearing = Mathf.Atan2 (bearingToWaypoint.x, bearingToWaypoint.z) * Mathf.Rad2Deg;
		// Outside ±10 degrees steer at full lock; inside, steer scales so 10 degrees gives 1, e.g.
		// 5 degrees gives 0.5.
		if (Mathf.Abs (bearing) > 10) {
			steer = Mathf.Sign (bearing);
		} else {
			steer = bearing * 0.1f;
		}
		// if the distance to the next nav point is less than some amount, move ahead one waypoint
		if (Vector3.Distance (tform.position, navPoints [cnp].position) < 25) {
			// The waypoint just reached becomes the reset point for a stuck bot.
			pnp = cnp;
			// Wrapping to 0 after the last waypoint marks a finished lap.
			cnp = cnp + 1 >= navPoints.Length ? 0 : cnp + 1;
			if (cnp == 0) {
				// if the next waypoint is waypoint 1, then the bot must have been completed one lap. No checks are made to determine if this lap is valid.
				gc.NextBotLap (tform);
			}
		}
		CarIsStaying ();

		// run the rest of the Update function
		base.Update ();
	}
	/*
	 * If the bot AI has gotten stuck, sitting still for a lengthy amount of time, these functions move them back to their previous nav point, allowing them to reset.
	 */
	void CarIsStaying () {
		// Squared speed under 2 means below about 1.41 units per second.
		if (rbody.velocity.sqrMagnitude < 2) {
			stayTimer += Time.deltaTime;
		} else {
			stayTimer = 0;
		}
		if (stayTimer > stayTime) {
			ReturnToNP ();
		}
	}
	
	void ReturnToNP () {
		rbody.angularVelocity = Vector3.zero;
		rbody.velocity = Vector3.zero;
		currentEnginePower = 0;
		tform.rotation = Quaternion.identity;
		tform.position = navPoints [pnp].position;
		tform.LookAt (navPoints [cnp].position);
		stayTimer = 0;
	}

	public override void FixedUpdate(){
		base.FixedUpdate ();
	}
	/*
	 * These following functions modify the bot behavior, giving the appearance of realistic physics (specifically, deceleration of 
	 * drag on the ground.
	 */
	void OnTriggerEnter (Collider col) {
		Vector3 localVelocity = tform.InverseTransformDirection (rbody.velocity);
		// Entering a Stop zone above forward speed 10 brakes with boost -1; any other trigger
		// restores 1.
		if (col.tag=="Stop" && localVelocity.z>10) {
			boost = -1;
		} else {
			boost = 1;
		}
	}
	void OnTriggerStay (Collider col) {
		Vector3 localVelocity = tform.InverseTransformDirection (rbody.velocity);
		// Braking ends once forward speed falls below 5.
		if (col.tag=="Stop" && localVelocity.z<5) {
			boost = 1;
		}
	}
	void OnTriggerExit (Collider col) {
		if (col.tag=="Stop") {
			boost = 1;
		}
	}
}
