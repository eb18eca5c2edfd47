/*
 * Drives random rain on maps whose sizeX exceeds 4. A coroutine tries 10 seconds after Start and
 * then every 90 to 180 seconds; each rain enables the rain object, plays the AudioSource and shows
 * a help message, and a second coroutine ends it. Other scripts read chuvaAtiva while it lasts.
 */
using UnityEngine;
using System.Collections;

public class ControleChuva : MonoBehaviour {

	private static ControleChuva controleChuva;
	public GameObject chuva;
	public bool chuvaAtiva;
	public Sprite iconeChuva;
	public AudioClip somChuva;

	private int probabilidade = 100;
	private float tempoChuvaMinimo = 7.2f;
	private float tempoChuvaMaximo = 12f;
	
	public float intervaloMinimo = 90f;
	public float intervaloMaximo = 180f;

	private string textoChuva = "Começou a chover! Muitos objetos acumulam água e devem ser verificados";
	
	public static ControleChuva Instance()
	{
		if (!controleChuva) {
			controleChuva = FindObjectOfType<ControleChuva> ();
			if (!controleChuva)
				Debug.LogError ("There needs to be one active ControleChuva script on a GameObject in your scene");
		}
		
		return controleChuva;
	}

	public void ativarChuva(){
		if(Mapa.Instance().sizeX > 4){
			// Chance starts at 100 of 100, so the first try always rains; each rain lowers it by 5
			// and each miss raises it by 5, held within 90 to 100.
			if (Random.Range(0,100) < probabilidade) {
				probabilidade = probabilidade - 5;
				chuvaAtiva = true;
	
				chuva.SetActive(true);
				tocarSomChuva();
				HelpPanel.Instance().show(iconeChuva, textoChuva, 5f);
				StartCoroutine (pararChuva());
			}else{
				probabilidade = probabilidade + 5;
			}
		probabilidade = Mathf.Clamp(probabilidade, 90, 100); 
		}
	}

	public IEnumerator pararChuva(){
		float tempoFimChuva = Random.Range(tempoChuvaMinimo, tempoChuvaMaximo);
		// Duration is 7.2 to 12, counted down in 10-second steps that skip garden mode: a draw of
		// 11 needs two counted steps (20 seconds), while 9 ends after one.
		while(tempoFimChuva > 0){
			yield return new WaitForSeconds(10);

			if(!ControleJardim.Instance().isModoJardimAtivo){
				tempoFimChuva = tempoFimChuva - 10;
			}
		}
		tempoFimChuva = 0;

		pararSomChuva();
		chuva.SetActive(false);
		chuvaAtiva = false;
	}
	
	void Start () {
		StartCoroutine(InvokeMethod(ativarChuva));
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

	public void pararSomChuva(){
			gameObject.GetComponent<AudioSource> ().Stop();
	}
	public void tocarSomChuva(){
		gameObject.GetComponent<AudioSource> ().Play();
	}
}
