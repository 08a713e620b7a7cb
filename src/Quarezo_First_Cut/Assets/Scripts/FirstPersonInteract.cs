/*
 * Each frame casts a ray from castPoint. A hit within sightDistance on a DoorLock, BunkerLock or
 * DialogueObject tag shows the prompt, and pressing E calls that object's action. Those actions
 * untag the object, so the prompt no longer appears for it afterwards.
 */
using UnityEngine;

public class FirstPersonInteract : MonoBehaviour {

	[SerializeField] Transform castPoint;
	[SerializeField] GameObject textDisplay;
	[SerializeField] float sightDistance;

	// Update is called once per frame
	void Update () {
		// Hidden first on every frame, so the prompt shows only while a valid target is in range.
		textDisplay.SetActive (false);
		Debug.DrawRay (transform.position, castPoint.forward);
		RaycastHit hit;
		if (Physics.Raycast (castPoint.position, castPoint.forward, out hit)) {
		}
		if (hit.collider == null) {
			textDisplay.SetActive (false);
			Debug.Log ("No collider");
		} else {
			// Each branch repeats the range test, so tagged objects farther than sightDistance
			// fall through and get no prompt.
			if (hit.distance <= sightDistance && hit.collider.gameObject.tag == "DoorLock") {
				textDisplay.SetActive (true);					
				if (Input.GetKeyDown (KeyCode.E)) {
					textDisplay.SetActive (false);
					hit.collider.gameObject.GetComponent<DoorLock>().UnlockDoor();
					Debug.Log ("Collider");
				}
			}
			else if (hit.distance <= sightDistance && hit.collider.gameObject.tag == "BunkerLock") {
				textDisplay.SetActive (true);					
				if (Input.GetKeyDown (KeyCode.E)) {
					textDisplay.SetActive (false);
					hit.collider.gameObject.GetComponent<BunkerLock>().Unlocked();
				}
			}
			else if (hit.distance <= sightDistance && hit.collider.gameObject.tag == "DialogueObject") {
				textDisplay.SetActive (true);					
				if (Input.GetKeyDown (KeyCode.E)) {
					textDisplay.SetActive (false);
					hit.collider.gameObject.GetComponent<DialogueObject>().PlayDialogue();
				}
			}
		}
	}
}
