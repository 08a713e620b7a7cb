using UnityEngine;

public class Crouch : MonoBehaviour {

	private CharacterController characterCollider;

	// Use this for initialization
	void Start () {
		characterCollider = gameObject.GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Height is set every frame, so releasing LeftShift restores 1.8 at once.
		if (Input.GetKey(KeyCode.LeftShift)) {
			characterCollider.height = 0.8f;
		}
		else {
			characterCollider.height = 1.8f;
		}
	}
}
