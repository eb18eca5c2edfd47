/*
 * Spawns mosquito hotspots on garden lots and shows how many are active. After a 2-second wait one
 * hotspot is forced; after that each cycle waits a delay that shrinks with play time and runs the
 * spawn test several times, a count that also grows with time. The test's chance rises after
 * misses and drops during a TV campaign, and a leaflet campaign can block hotspots near its chosen
 * point. Active lots are kept in a list with a parallel counter, drawn on a slider and saved as
 * matrix positions on quit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ControleFocos : MonoBehaviour
{


	private static ControleFocos controleFocos;

	
	
	public Slider sliderFocos;
	public Text sliderText;

	private int focosSimultaneos;
	public AudioClip focoAudio;
	
	private bool rolouFocoTesteAnterior;

	private bool rolouTelevisaoTesteAnterior;

	public float numeroFocosAtivos;
	
	public static string PLAYER_PREF_POSICAO_FOCOS = "focos";
	
	public List<Terreno> terrenosComFoco = new List<Terreno> ();
	/// <summary>
	/// Garden names, text after the first ], of the last three hotspots; a candidate whose garden
	/// is listed here is rejected.
	/// </summary>
	private List<string> listaNomeDosUltimosJardinsComFocosCriados = new List<string>();

	private float interval = 9;

	private float intervaloParaDiminuirInterval = 60;

	private float intervaloParaAumentarFocosSimultaneos = 120;

	private int focosSimultaneosInicial = 2;

	private float multiplicadorInterval = 0.95f;

	private float aceleradorProbabilidade = 1.2f;

	private int probabilidade = 60;

	public static ControleFocos Instance ()
	{
		if (!controleFocos) {
			controleFocos = FindObjectOfType<ControleFocos> ();
			if (!controleFocos)
				Debug.LogError ("There needs to be one active ControleFocos script on a GameObject in your scene");
		}
		
		return controleFocos;
	}
	
	void Start ()
	{
		atualizaInterface ();
		StartCoroutine (InvokeMethod (testaDespertarDeFoco));
	}

	public IEnumerator InvokeMethod (System.Action method)
	{
		yield return new WaitForSeconds(2);
		despertaFoco ();

		while (true) {
			yield return new WaitForSeconds (calculaIntervalo ());

			// focosSimultaneos was just set by calculaIntervalo in the wait above, so each burst
			// uses the count for the current play time.
			var vezes = 1;
			while(vezes <= focosSimultaneos){
				method ();
				vezes++;
			}
		}
	}
	
	private float calculaIntervalo ()
	{
		var tempoJogado = ControleTempo.Instance().getTempoJogado();
		// Time spent in earlier phases is subtracted so each phase restarts its ramp; e.g. at
		// phase 6 with 300 seconds played, 210 count: 2 + 1 spawns per cycle and 9 × 0.95^3 ≈ 7.7
		// seconds, or about 2.6 while it rains.
		if(ControleFase.Instance().faseAtual >= 6){
			tempoJogado = tempoJogado - ControleFase.Instance().tempoFase4;
			if(ControleFase.Instance().faseAtual >= Mapa.TAMANHO_MAXIMO_CIDADE){
				tempoJogado = tempoJogado - ControleFase.Instance().tempoFase6;
			}
		}
		var quantidadeFocosMultiplicador = (int)(tempoJogado / intervaloParaAumentarFocosSimultaneos);


		focosSimultaneos = focosSimultaneosInicial + quantidadeFocosMultiplicador;

		var quantidadeIntervalos = (int)(tempoJogado / intervaloParaDiminuirInterval);

		var multiplicador = System.Math.Pow (multiplicadorInterval, quantidadeIntervalos);
		
		var intervaloAtual = interval * (float)multiplicador;
		if (ControleChuva.Instance ().chuvaAtiva) {
			intervaloAtual = intervaloAtual / 3;
		}
		return intervaloAtual;
	}
	
	private void testaDespertarDeFoco ()
	{
		if(ControleJardim.Instance().isModoJardimAtivo || ControleAlvo.Instance().ativo){
			return;
		}

		if (ControleTelevisao.Instance ().campanhaEmVigor) {
			if (!rolouTelevisaoTesteAnterior) {
				// Quartered once per campaign (60 to 15), guarded by the flag so repeated tests
				// don't keep dividing.
				probabilidade = probabilidade / 4;
				rolouTelevisaoTesteAnterior = true;
			}
		} else {
			rolouTelevisaoTesteAnterior = false;

			// After a hotspot the chance resets to 60; after a miss it grows by 1.2 with
			// truncation, 60, 72, 86, 103, and from 100 up every roll of 1 to 100 hits.
			if(rolouFocoTesteAnterior){
				probabilidade = 60;
			}else{
				probabilidade = (int) (probabilidade * aceleradorProbabilidade);
			}
		}

		if (Random.Range (1,101) <= probabilidade) {
				despertaFoco ();
			}else{
				rolouFocoTesteAnterior = false;
			}
	}
	
	private void despertaFoco ()
	{
		Terreno terreno = obterTerrenoNovoFoco ();
		if (terreno != null) {

			if(ControleFolheto.Instance().campanhaEmVigor){
				var centroMatriz = ControleFolheto.Instance().pontoSelecionadoMatriz;
				// An 11×11 square around the leaflet point; a lot inside it is spared with 75%
				// chance, which counts as a miss for the next test.
				for (int x = -5; x <= 5; x++) {
					for (int y = -5; y <= 5; y++) {
						Vector2 novaPosicao = new Vector2(centroMatriz.x + x, centroMatriz.y + y);
						if(terreno.posicaoMatriz == novaPosicao && Random.Range(1,101) <= 75){

							rolouFocoTesteAnterior = false;
							return;
						}
					}
				}
			}
			rolouFocoTesteAnterior = true;
			addFoco (terreno);
			terreno.jardim.baguncarObjetos();

			DisplayManager.Instance ().DisplayMessage ("Nova área a ser verificada");
			
			gameObject.GetComponent<AudioSource> ().PlayOneShot (focoAudio);
		}
	}

	public void removeFoco(Terreno terreno){
		if (terrenosComFoco.Remove(terreno)) {
			numeroFocosAtivos--;

			atualizaInterface ();
		}
	}
	
	public void addFoco (Terreno terreno)
	{
		terreno.marker.toFocoMarkerState(0);

		terrenosComFoco.Add (terreno);

		numeroFocosAtivos++;

		atualizaInterface ();
	}

	public void atualizaInterface ()
	{
		sliderFocos.value = numeroFocosAtivos;
		sliderFocos.maxValue = Mapa.Instance ().getQtdeTotalQuadras () * 2;
		sliderText.text = getPorcentagem () + "%";
	}

	private int getPorcentagem(){
		// Share of twice the block count: 8 hotspots on 16 blocks give 8 / 32 = 25%, the same
		// maximum the slider uses.
		return (int)System.Math.Round(numeroFocosAtivos / (Mapa.Instance().getQtdeTotalQuadras() * 2) * 100);
	}
	
	private Terreno obterTerrenoNovoFoco ()
	{
		Terreno terreno;

		int rowCount = Mapa.Instance ().mapaCasas.GetLength (0);
		int colCount = Mapa.Instance ().mapaCasas.GetLength (1);
		
		var qtdeTentativas = 20;
		
		do {
				var x = Random.Range(0, rowCount);
				var y = Random.Range(0, colCount);
				
				GameObject terrenoObject = Mapa.Instance().mapaCasas[x, y];
				terreno = terrenoObject.GetComponent<Terreno>();
			
			
				var name = string.Empty;
				if(terreno != null && terreno.jardim != null){
					 name = terreno.jardim.name;
						name = name.Substring(name.IndexOf("]") + 1);
					}
			
			var contemNome = listaNomeDosUltimosJardinsComFocosCriados.Contains(name);
			if (terreno.podeReceberFoco() && !contemNome){
					break;
				}
			qtdeTentativas--;
			
		} while (qtdeTentativas > 0);
		
		// If all twenty tries fail the search returns null.
		if (qtdeTentativas <= 0) {
			return null;
		}

		var nomeJardim = terreno.jardim.name;
		nomeJardim = nomeJardim.Substring(nomeJardim.IndexOf("]") + 1);
		listaNomeDosUltimosJardinsComFocosCriados.Add(nomeJardim);
		
		// Drops the oldest name so only the last three gardens are blocked.
		if(listaNomeDosUltimosJardinsComFocosCriados.Count > 3){
			listaNomeDosUltimosJardinsComFocosCriados.RemoveAt(0);
		}

		return terreno;
	}

	void OnApplicationQuit(){
		salvar ();
	}

	public void salvar()
	{
		Vector3[] pontos = new Vector3[terrenosComFoco.Count];
		for (int i = 0; i < terrenosComFoco.Count; i++) {
			var terreno = terrenosComFoco [i];
			var posicaoMatriz = terreno.posicaoMatriz;
			
			pontos [i] = new Vector3 (posicaoMatriz.x, posicaoMatriz.y, 0);
		}
		PlayerPrefsX.SetVector3Array (PLAYER_PREF_POSICAO_FOCOS, pontos);
	}
}
