/*
 * On the menu, Enter or keypad Enter plays the AudioSource, shows a loading label on both
 * enterText objects and loads scene 1 once the clip has played. Escape quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

	AudioSource sound;
	[SerializeField] GameObject[] enterText = new GameObject[2];

	// Use this for initialization
	void Start () {
		sound = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
			sound.Play ();
			Debug.Log ("Should be playing");
			// The delay equals the clip length, so the sound finishes before the scene switches.
			Invoke ("LoadScene", sound.clip.length);
			enterText[0].GetComponent<Text>().text = "LoAding...";
			enterText[1].GetComponent<Text>().text = "LoAding...";
		} 
		else if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("Should be quitting");
			Application.Quit ();
		}
	}

	private void LoadScene() {
		Debug.Log ("Should be loading");
		Application.LoadLevel (1);
	}
}
