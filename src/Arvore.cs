/*
 * Gives each tree a random sprite from lista when it starts (an empty list throws) and makes its
 * renderer cast and receive shadows.
 */
using UnityEngine;
using System.Collections.Generic; 

public class Arvore : MonoBehaviour {
    public List<Sprite> lista;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer> ().sprite = lista[Random.Range(0, lista.Count)];
        GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        GetComponent<Renderer>().receiveShadows = true;
	}
}
