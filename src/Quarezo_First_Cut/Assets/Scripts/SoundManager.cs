/*
 * Plays all game audio through the static instance: sound[0] for dialogue, sound[2] for ambience
 * and sound[4] for breathing. A dialogue request that arrives while isTalking is set waits in a
 * coroutine and then retries, queuing again if dialogue is still playing.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	[SerializeField] private AudioSource[] sound = new AudioSource[5];
	[SerializeField] private AudioClip[] dialogueClip = new AudioClip[21];
	[SerializeField] private AudioClip breathingClip;

	private bool isTalking;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		isTalking = false;
		PlayAmbientSounds ();
	}
	
	public void PlayDialogue(int clipNo) {
		if (!isTalking)
		{
			sound[0].clip = dialogueClip[clipNo];
			sound[0].Play();
			isTalking = true;
			Invoke("ResetTalking", dialogueClip[clipNo].length);
		}
		else
			StartCoroutine("QueueClip", clipNo);
	}

	void ResetTalking() {
		isTalking = false;
	}

	IEnumerator QueueClip(int clipNo) {
		// Waits for the full length of the clip currently set, not for the time it has left to
		// play.
		yield return new WaitForSeconds (sound [0].clip.length);
		PlayDialogue (clipNo);
	}

	void PlayAmbientSounds() {
		sound [2].Play ();
	}

	public void StartBreathing() {
		sound [4].clip = breathingClip;
		sound [4].Play ();
	}

	public void StopBreathing() {
		sound [4].Stop ();
	}
}
