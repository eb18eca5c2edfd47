/*
 * Keeps a scene-wide ControleArvore reachable through a lazily found static reference and, at
 * start, lifts the arvoresCima object to a height picked from the map's sizeX.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControleArvore : MonoBehaviour {
	public float espacamentoEntreArvores = 1.5f;
	public GameObject arvoresCima;
	public GameObject prefabArvore;

	public List<GameObject> listaArvores; 
	
	private static ControleArvore controleArvore;
	
	
	public float borda = 20f;
	
	
	/// <summary>
	/// Finds the component on first use and caches it; with none in the scene it logs an error and
	/// returns null.
	/// </summary>
	public static ControleArvore Instance()
	{
		if (!controleArvore) {
			controleArvore = FindObjectOfType<ControleArvore> ();
			if (!controleArvore)
				Debug.LogError ("There needs to be one active ControleArvore script on a GameObject in your scene");
		}
		
		return controleArvore;
	}
	
	void Start () {

		Vector3 position = arvoresCima.transform.position;

		// Only sizeX 4, 6 and 8 have a height here; any other value keeps the current position.
		if (Mapa.Instance ().sizeX == 4) {
			arvoresCima.transform.position = new Vector3(position.x, 30.8f, position.z);
		}else if(Mapa.Instance().sizeX == 6){
			arvoresCima.transform.position = new Vector3(position.x, 40.8f, position.z);
		}else if(Mapa.Instance().sizeX == 8){
			arvoresCima.transform.position = new Vector3(position.x, 50.8f, position.z);
		}
	}
}
