using UnityEngine;

public class HideLockMouseCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame so the cursor stays locked and hidden.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}
}
