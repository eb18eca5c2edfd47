using UnityEngine;
using System.Collections;

/// <summary>
/// Accumulates total play time in PlayerPrefs every interval seconds.
/// </summary>
public class ControleTempo : MonoBehaviour {
	public static string PLAYER_PREF_TEMPO_JOGADO = "tempo";
	public float tempo = 0;
	public float interval = 5;
	
	private static ControleTempo controleTempo;
	
	public static ControleTempo Instance(){
		if (!controleTempo){
			controleTempo = FindObjectOfType(typeof (ControleTempo)) as ControleTempo;
			if (!controleTempo)
				Debug.LogError ("There needs to be one active ControleTempo script on a GameObject in your scene");
		}
		
		return controleTempo;
	}
	
	// Use this for initialization
	void Start () {
		// Loaded here so getTempoJogado is correct before the first save tick.
		tempo = PlayerPrefs.GetFloat(PLAYER_PREF_TEMPO_JOGADO, 0f); //tempo armazenado
		StartCoroutine(InvokeMethod(guardaTempo));
	}
	
	private float calculaIntervalo () {
		return interval;
	}

	//Calls the given method repeatedly, each time after the seconds defined by calculaIntervalo() have passed.
	public IEnumerator InvokeMethod(System.Action method) {
		// Endless loop; it stops only when the component or its object is disabled or destroyed.
		while(true){
			yield return new WaitForSeconds(calculaIntervalo());
			method(); //this is what is being called
		}
	}
	
	private void guardaTempo(){
		//pega no player prefs e aumenta o tmepo e salva
		tempo = PlayerPrefs.GetFloat(PLAYER_PREF_TEMPO_JOGADO, 0f); //tempo armazenado
		// Adds the nominal interval, not measured time, e.g. 5 seconds per tick regardless of
		// frame timing.
		tempo = tempo + calculaIntervalo (); //em segundos
		salvar ();
	}
	
	public void salvar () {
		//seta e salva no plays pref
		PlayerPrefs.SetFloat(PLAYER_PREF_TEMPO_JOGADO, tempo);
       	PlayerPrefs.Save();
	}
	
	public float getTempoJogado () {
		return tempo;
	}
}
