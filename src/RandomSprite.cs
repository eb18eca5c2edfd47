/*
 * Shows a random entry of arvoreSprite at start; int Random.Range excludes Count, keeping the
 * index valid.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSprite : MonoBehaviour
{
	public List<Sprite> arvoreSprite;

	private void Start ()
	{
		int randomIndex = Random.Range(0, arvoreSprite.Count);
		GetComponent<SpriteRenderer>().sprite = arvoreSprite[randomIndex];
	}
}
