/*
 * Plays a random clip from the list on this object's AudioSource at random intervals while the
 * coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ControleSonsCotidiano : MonoBehaviour {

    public List<AudioClip> listaSons;

    void Start() {
        StartCoroutine(InvokeMethod(tocaSomAleatorio));
    }

    public IEnumerator InvokeMethod(Action method) {
        while(true) {
            // The integer Range excludes 12, so each wait is 8 to 11 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 12));
            method();
        }
    }

    void tocaSomAleatorio() {
        // The list needs at least one clip.
        int index = UnityEngine.Random.Range(0, listaSons.Count);
        AudioClip som = listaSons[index];
        gameObject.GetComponent<AudioSource>().PlayOneShot(som);
    }
}
