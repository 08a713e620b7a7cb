/*
 * Plays its voice clip on interaction and untags itself so it can't be used again. If an
 * AudioSource is attached, that sound also plays, and the menu loads when it ends.
 */
using UnityEngine;

public class DialogueObject : MonoBehaviour {

	[SerializeField] private int voiceClipNo;
	private Light interactLight;
	// Use this for initialization
	void Start () {
		interactLight = transform.Find("Interact Light").GetComponent<Light>();
	}
	
	public void PlayDialogue() {
		SoundManager.instance.PlayDialogue (voiceClipNo);
		interactLight.enabled = false;
		gameObject.tag = "Untagged";
		if (GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource> ().Play ();
			Invoke ("LoadMenu", GetComponent<AudioSource>().clip.length);
		}
	}

	void LoadMenu() {
		GameController.instance.LoadMenu ();
	}
}
