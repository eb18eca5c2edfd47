/*
 * Toggles an epidemic flag on maps whose sizeX exceeds 6: 10 seconds after Start and then every 90
 * to 180 seconds it may start one, show a 5-second help message and clear the flag after 30 to 90
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class ControleEpidemia : MonoBehaviour {
	
	private static ControleEpidemia controleEpidemia;
	public Sprite iconeChuva;
	
	private int probabilidade = 75;
	private float tempoEpidemiaMinimo = 30f;
	private float tempoEpidemiaMaximo = 90f;
	
	public float intervaloMinimo = 90f;
	public float intervaloMaximo = 180f;
	
	public bool epidemiaAtiva;

	public string textoChuva;
	
	public static ControleEpidemia Instance()
	{
		if (!controleEpidemia) {
			controleEpidemia = FindObjectOfType<ControleEpidemia> ();
			if (!controleEpidemia)
				Debug.LogError ("There needs to be one active ControleEpidemia script on a GameObject in your scene");
		}
		
		return controleEpidemia;
	}
	
	public void ativarEpidemia(){
		if(Mapa.Instance().sizeX > 6){
			// Chance starts at 75 of 100; only misses change it, by +5 capped at 100, so after
			// five misses in a row every later try succeeds.
			if (Random.Range(0,100) < probabilidade) {
				epidemiaAtiva = true;

				HelpPanel.Instance().show(iconeChuva, textoChuva, 5f);

				StartCoroutine (pararEpidemia());
			}else{
				probabilidade = probabilidade + 5;
			}
		probabilidade = Mathf.Clamp(probabilidade, 0, 100); 
		}
	}
	
	public IEnumerator pararEpidemia(){
		// The duration is a plain wait; garden mode does not extend it.
		yield return new WaitForSeconds(Random.Range(tempoEpidemiaMinimo, tempoEpidemiaMaximo));
		epidemiaAtiva = false;
	}
	
	void Start () {
		StartCoroutine(InvokeMethod(ativarEpidemia));
	}
	
	public IEnumerator InvokeMethod(System.Action method)
	{
		yield return new WaitForSeconds(10);
		while (true)
		{
			method();
			yield return new WaitForSeconds(calculaIntervalo());
		}

	}
	
	private float calculaIntervalo ()
	{
		return Random.Range (intervaloMinimo, intervaloMaximo);
	}
}
