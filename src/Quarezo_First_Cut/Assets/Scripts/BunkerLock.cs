/*
 * Releases one of six bunker bolts. Unlocked clears the GameController bolt flag that matches
 * m_lockNumber, turns the lock light green and plays a voice line through SoundManager. It then
 * untags the object so FirstPersonInteract stops offering it.
 */
using UnityEngine;

public class BunkerLock : MonoBehaviour {

	[SerializeField] private int m_lockNumber;
	[SerializeField] private int voiceClipNo;
	private Light lockLight;
	private Light interactLight;

	// Use this for initialization
	void Start () {
		lockLight = transform.Find ("Lock Light").GetComponent<Light> ();
		interactLight = transform.Find ("Interact Light").GetComponent<Light> ();
	}
	
	public void Unlocked() {		
		gameObject.GetComponent<AudioSource> ().Play ();
		// Values outside 1 to 6 clear no bolt, but the sound, lights, dialogue and untagging still
		// happen.
		if (m_lockNumber == 1) {
			GameController.instance.boltOne = false;
		}
		else if (m_lockNumber == 2) {
			GameController.instance.boltTwo = false;
		}
		else if (m_lockNumber == 3) {
			GameController.instance.boltThree = false;
		}
		else if (m_lockNumber == 4) {
			GameController.instance.boltFour = false;
		}
		else if (m_lockNumber == 5) {
			GameController.instance.boltFive = false;
		}
		else if (m_lockNumber == 6) {
			GameController.instance.boltSix = false;
		}
		interactLight.enabled = false;
		lockLight.color = Color.green;
		PlayDialogue ();
		GameController.instance.FirstUnlocked ();
		gameObject.tag = "Untagged";
	}

	void PlayDialogue() {
		SoundManager.instance.PlayDialogue (voiceClipNo);
	}
}
