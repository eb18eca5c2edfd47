using UnityEngine;

public class Neblina : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scale and position are set only for map sizes 4, 6 and 8; other sizes keep the scene
		// placement.
		if (Mapa.Instance ().sizeX == 4) {
			transform.localScale = new Vector3 (1.6f, 1.6f);
			transform.position = new Vector3 (0f, 8.5f, -25f);
		} else if (Mapa.Instance ().sizeX == 6) {
			transform.localScale = new Vector3 (2.35f, 2.35f);
			transform.position = new Vector3 (0f, 13.5f, -25f);
		} else if (Mapa.Instance ().sizeX == 8) {
			transform.localScale = new Vector3 (3.1f, 3.1f);
			transform.position = new Vector3 (0f, 18.5f, -25f);
		} 
	}
}
