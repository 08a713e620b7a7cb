/*
 * On interaction, turns off its interact light, plays its sound, marks the linked AutomaticDoors
 * unlocked so its trigger starts working, and untags itself.
 */
using UnityEngine;

public class DoorLock : MonoBehaviour {

	[SerializeField] private AutomaticDoors doorToUnlock;
	private Light interactLight;

	// Use this for initialization
	void Start () {
		interactLight = transform.Find("Interact Light").GetComponent<Light>();
	}
	
	public void UnlockDoor() {
		interactLight.enabled = false;
		gameObject.GetComponent<AudioSource> ().Play ();
		doorToUnlock.unlocked = true;
		gameObject.tag = "Untagged";
	}
}
