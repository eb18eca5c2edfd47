using UnityEngine;

public class Neblina : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scale and position are set only for map sizes 4, 6 and 8; other sizes keep the scene
		// placement. The object must carry a RectTransform, or the cast throws.
		if (Mapa.Instance ().sizeX == 4) {
			((RectTransform)transform).localScale = new Vector3 (1.6f, 1.6f);
			((RectTransform)transform).position = new Vector3 (0f, 8.5f, -25f);
		} else if (Mapa.Instance ().sizeX == 6) {
			((RectTransform)transform).localScale = new Vector3 (2.35f, 2.35f);
			((RectTransform)transform).position = new Vector3 (0f, 13.5f, -25f);
		} else if (Mapa.Instance ().sizeX == 8) {
			((RectTransform)transform).localScale = new Vector3 (3.1f, 3.1f);
			((RectTransform)transform).position = new Vector3 (0f, 18.5f, -25f);
		} 
	}
}
