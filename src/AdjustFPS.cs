using UnityEngine;

public class AdjustFPS : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Caps the frame rate at 30. Unity ignores this while vSyncCount is nonzero.
		Application.targetFrameRate = 30;
	}
}
