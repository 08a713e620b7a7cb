/*
 * Holds the shared bolt flags that BunkerLock clears. While the bunker door is locked, Update
 * turns each released bolt's light green. Once all six flags are false, it unlocks bunkerDoor,
 * retires the panel and makes landingPad a DialogueObject target. The instance is set in Awake, so
 * other scripts can reach it from Start onward.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController instance;

	public bool boltOne, boltTwo, boltThree, boltFour, boltFive, boltSix;
	[SerializeField] private Light lightOne;
	[SerializeField] private Light lightTwo;
	[SerializeField] private Light lightThree;
	[SerializeField] private Light lightFour;
	[SerializeField] private Light lightFive;
	[SerializeField] private Light lightSix;
	[SerializeField] private AutomaticDoors bunkerDoor;
	[SerializeField] private GameObject panel;
	[SerializeField] private GameObject landingPad;
	private bool doorLocked;
	private bool firstUnlocked;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// doorLocked gates Update, so the all-released branch and its dialogue run only once.
		doorLocked = true;
		firstUnlocked = false;

		SoundManager.instance.PlayDialogue (20);
	}
	
	// Update is called once per frame
	void Update () {
		if (doorLocked) {
			if (!boltOne) {
				lightOne.color = Color.green;
			}
			if (!boltTwo) {
				lightTwo.color = Color.green;
			}
			if (!boltThree) {
				lightThree.color = Color.green;
			}
			if (!boltFour) {
				lightFour.color = Color.green;
			}
			if (!boltFive) {
				lightFive.color = Color.green;
			}
			if (!boltSix) {
				lightSix.color = Color.green;
			}

			if (!boltOne && !boltTwo && !boltThree && !boltFour && !boltFive && !boltSix) {
				bunkerDoor.unlocked = true;
				doorLocked = false;
				panel.tag = "Untagged";
				panel.transform.Find ("Interact Light").GetComponent<Light> ().enabled = false;
				SoundManager.instance.PlayDialogue (18);
				landingPad.transform.Find ("Interact Light").GetComponent<Light> ().enabled = true;
				landingPad.tag = "DialogueObject";
			}
		}
	}

	public void FirstUnlocked() {
		// Clip 23 plays only for the first bolt released; later calls do nothing.
		if (!firstUnlocked) {
			firstUnlocked = true;
			SoundManager.instance.PlayDialogue (23);
		}
	}

	public void LoadMenu() {
		Application.LoadLevel (0);
	}
}
