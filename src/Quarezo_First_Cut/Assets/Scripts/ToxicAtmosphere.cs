/*
 * Starts breathing when the Player enters this trigger and stops it on exit. Warning dialogue 14
 * plays only on the first entry.
 */
using UnityEngine;

public class ToxicAtmosphere : MonoBehaviour {

	BoxCollider area;
	bool playerEntered;

	// Use this for initialization
	void Start () {
		area = gameObject.GetComponent<BoxCollider> ();
		playerEntered = false;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			if (!playerEntered) {
				SoundManager.instance.PlayDialogue (14);
				playerEntered = true;
			}
			SoundManager.instance.StartBreathing ();
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			SoundManager.instance.StopBreathing ();
		}
	}
}
