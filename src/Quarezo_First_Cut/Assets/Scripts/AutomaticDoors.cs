/*
 * Hides the child "Door" object while a Player-tagged collider is inside this trigger and shows it
 * again on exit, but only while unlocked. It plays clips[0] on open and clips[1] on close.
 */
using UnityEngine;

public class AutomaticDoors : MonoBehaviour {

	GameObject door;
	BoxCollider doorCollider;
	[SerializeField] AudioClip[] clips = new AudioClip[2];
	AudioSource sound;
	/// <summary>
	/// Keeps OnTriggerStay, which fires on every physics step, from replaying the open sound while
	/// the player stays inside.
	/// </summary>
	bool opened;
	[SerializeField] public bool unlocked = true;

	// Use this for initialization
	void Start () {
		door = transform.Find ("Door").gameObject;
		doorCollider = door.GetComponent<BoxCollider> ();
		sound = GetComponent<AudioSource> ();
		opened = false;
	}
	
	void OnTriggerStay(Collider other) {
		if (unlocked) {
			if (other.CompareTag ("Player") && !opened) {
				sound.clip = clips [0];
				sound.Play ();
				door.SetActive (false);
				opened = true;
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (unlocked) {
			if (other.CompareTag ("Player") && opened) {
				sound.clip = clips [1];
				sound.Play ();
				door.SetActive (true);
				opened = false;
			}
		}
	}
}
