/*
 * Plays car sounds on the attached audio source: it restarts the engine clip whenever nothing is
 * playing, and on collisions plays a landing or takeoff clip for objects tagged "ground" and a hit
 * clip for anything else.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour {
	private AudioSource aSource;
	public AudioClip engineLoop;
	public AudioClip hit;
	public AudioClip jumpStart;
	public AudioClip jumpEnd;
	private bool soundEnabled;
	
	private void Start () {
		aSource = audio;
		// Read once here, so later changes to SoundPlayer.Enabled don't reach this car.
		soundEnabled = SoundPlayer.Enabled;
	}
	
	private void Update () {
		if (soundEnabled && !aSource.isPlaying && engineLoop != null) {
			aSource.PlayOneShot (engineLoop);
		}
	}
	private void OnCollisionEnter (Collision col) {
		if (col.transform.CompareTag ("ground")) {
			if (soundEnabled && jumpEnd != null) {
				aSource.PlayOneShot (jumpEnd);
			}
		} else if (soundEnabled && hit != null) {
			aSource.PlayOneShot (hit);
		}
	}
	private void OnCollisionExit (Collision col) {
		if (soundEnabled && col.transform.CompareTag ("ground") && jumpStart != null) {
			aSource.PlayOneShot (jumpStart);
		}
	}
}
