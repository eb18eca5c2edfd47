/*
 * Spawns sick residents on lots near mosquitoes and runs the ambulance quiz for them. A coroutine
 * waits 5 seconds and then, about every 5 to 16 seconds, tries to pick a lot close to a random
 * mosquito lot; it marks that lot and plays a sound. Sick lots sit in a list with a parallel
 * counter and are saved as matrix positions on quit. A question about a lot goes through
 * mostraPergunta, which keeps that lot in the terreno field so the quiz callbacks later act on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControleEnfermos : MonoBehaviour
{
	private static ControleEnfermos controleEnfermos;
	private float interval = 10;
	public AudioClip focoAudio;
	public Sprite ambulanciaIcon;
	public Sprite erroIcon;
	public int preco = 100;
	
	public Sprite buttonIconLeft;
	public Sprite buttonIconRight;
	
	/// <summary>
	/// Lot of the last mostraPergunta call; the answer callbacks read it, so a newer question
	/// replaces the target of any pending answer.
	/// </summary>
	public Terreno terreno;
	
	/// <summary>
	/// Kept equal to the list's size by addEnfermo and removeEnfermo.
	/// </summary>
	private float numeroEnfermosAtivos;
	
	public static string PLAYER_PREF_POSICAO_ENFERMOS = "enfermos";
	
	private List<Terreno> terrenosComEnfermo = new List<Terreno> ();
	
	public static ControleEnfermos Instance ()
	{
		if (!controleEnfermos) {
			controleEnfermos = FindObjectOfType<ControleEnfermos> ();
			if (!controleEnfermos)
				Debug.LogError ("There needs to be one active ControleEnfermos script on a GameObject in your scene");
		}
		
		return controleEnfermos;
	}
	
	void Start ()
	{
		StartCoroutine (InvokeMethod (despertaEnfermo));
	}
	
	public IEnumerator InvokeMethod (System.Action method)
	{
		yield return new WaitForSeconds (5);
		while (true) {
			method ();
			yield return new WaitForSeconds (calculaIntervalo ());
		}
	}
	
	private float calculaIntervalo ()
	{
		// interval is 10, so this is a float draw between 5 and 16 seconds.
		return Random.Range (interval - 5, interval + 6);
	}
	
	void despertaEnfermo ()
	{
		// Garden mode skips a spawn without shortening the next wait.
		if(ControleJardim.Instance().isModoJardimAtivo){
			return;
		}

		Terreno novoTerreno = obterTerrenoNovoEnfermo ();
		if (novoTerreno != null) {
			addEnfermo (novoTerreno);
			
			DisplayManager.Instance ().DisplayMessage ("Nova área a ser verificada");
			
			gameObject.GetComponent<AudioSource> ().PlayOneShot (focoAudio);
		}
	}

	public void removeEnfermo(Terreno terreno){
		// Decrements only when the lot was in the list, so removing an unknown lot leaves the
		// counter alone.
		if (terrenosComEnfermo.Remove(terreno))
			numeroEnfermosAtivos --;
	}
	
	public void addEnfermo (Terreno terreno)
	{
		// No duplicate check: adding the same lot twice lists it twice and counts it twice.
		terreno.marker.toEnfermoMarkerState();
		
		terrenosComEnfermo.Add (terreno);
		
		numeroEnfermosAtivos++;
	}
	
	private Terreno obterTerrenoNovoEnfermo ()
	{
		Terreno terreno;
		
		int rowCount = Mapa.Instance ().mapaCasas.GetLength (0); //Altura
		int colCount = Mapa.Instance ().mapaCasas.GetLength (1); //Largura
		
		// Up to five candidates, each costing one try; the loop also stops at the first lot whose
		// podeReceberEnfermo is true.
		int qtdeTentativas = 5;
		
		do {
			int x = 0;
			int y = 0;
			
			
			// Without active mosquitoes there is nowhere to spread from, so the search returns
			// null at once.
			if (ControleMosquito.Instance ().numeroMosquitosAtivos > 0) {


				
				qtdeTentativas--;
				
				List<Terreno> listaDeReferencia = ControleMosquito.Instance ().terrenosComMosquito;
				
				
				Terreno terrenoComMosquito = listaDeReferencia [Random.Range (0, listaDeReferencia.Count)];
				
				Vector3 posicaoMatriz = terrenoComMosquito.posicaoMatriz;
				
				float rangeSize = 3;
				
				// Draws a float in [p - 2, p + 3] and truncates it: for p = 4 the row is 2 to 6,
				// reaching 7 only on the exact upper bound; near the edge a draw like -1.5
				// truncates to -1 and is clamped to 0 below.
				x = (int)Random.Range (posicaoMatriz.x - rangeSize + 1, posicaoMatriz.x + rangeSize);
				
				y = (int)Random.Range (posicaoMatriz.y - rangeSize + 1, posicaoMatriz.y + rangeSize);
				
				// x indexes dimension 0 and y dimension 1, so each is clamped to its own
				// dimension's size.
				if (x < 0) {
					x = 0;
				} else if (x >= rowCount) {
					x = rowCount - 1;
				}
				
				if (y < 0) {
					y = 0;
				} else if (y >= colCount) {
					y = colCount - 1;
				}
				
				
				GameObject terrenoObject = Mapa.Instance ().mapaCasas [x, y];
				terreno = terrenoObject.GetComponent<Terreno> ();

			}else{
				return null;
			}
		} while (!terreno.podeReceberEnfermo() && qtdeTentativas > 0);
		
		// If no try finds an acceptable lot the search returns null.
		if (!terreno.podeReceberEnfermo()) {
			return null;
		}
		return terreno;
	}

	void OnApplicationQuit(){
		salvar ();
	}

	public void salvar()
	{
		// Stores each lot as (x, y, 0) in list order under the enfermos key.
		Vector3[] pontos = new Vector3[terrenosComEnfermo.Count];
		for (int i = 0; i < terrenosComEnfermo.Count; i++) {
			var terreno = terrenosComEnfermo [i];
			var posicaoMatriz = terreno.posicaoMatriz;
			
			pontos [i] = new Vector3 (posicaoMatriz.x, posicaoMatriz.y, 0);
		}
		PlayerPrefsX.SetVector3Array (PLAYER_PREF_POSICAO_ENFERMOS, pontos);
	}
	
	public void mostraPergunta (Terreno terreno)
	{
		this.terreno = terreno;
		// Requires strictly more than preco: with preco 100 a balance of exactly 100 gets the
		// insufficient-funds panel, which does not pause but resumes on close.
		if (ControleDinheiro.Instance ().getTotalDinheiro () > Instance().preco){
			QuestionModalPanelDetails details = new QuestionModalPanelDetails ();
			details.title = "Acerte para chamar uma ambulância:";
			details.question = "Você tem certeza que o sintomas do paciente são da dengue? Marque abaixo os sintomas que são da dengue.";
			details.iconImage = ambulanciaIcon;
			details.button1Details = new QuestionEventButtonDetails ();
			details.button1Details.unityCorretaAction = continueGamePosQuestoes;
			details.button1Details.unityErradaAction = continueGamePosQuestoesErrada;
			details.button1Details.buttonBackground = buttonIconLeft;
			details.button1Details.buttonTitle = "Responder";

			details.resposta1 = "Dores abdominais fortes e contínuas.";
			details.resposta2 = "Vômitos persistentes.";
			details.resposta3 = "Febre alta com início súbito (39° a 40°C).";
			details.resposta4 = "Muco no Nariz.";
			
			ControleQuestion.Instance ().NewChoice (details, GrupoQuestoes.GrupoSintomas_ENFERMO);
			ControleQuestion.Instance().RemoveCloseButton1();

			ControlePause.Instance ().pauseGame ();
		}else{
			ModalPanelDetails details = new ModalPanelDetails();
			details.title = "Recursos Insuficientes";
			details.question = "Você não possui recursos necessários para enviar ambulâncias. É necessário administrar corretamente os recursos para conseguir uma melhor eficiência. Dica: é melhor prevenir do que remediar.";
			details.iconImage = Instance().erroIcon;
			details.button1Details = new EventButtonDetails();
			details.button1Details.unityAction = continueGame;
			details.button1Details.buttonBackground = Instance().buttonIconLeft;
			details.button1Details.buttonTitle = "Fechar";
			
			ModalPanel.Instance().NewChoice(details);
		}
	}
	
	public void continueGamePosQuestoes ()
	{
		ControleQuestion.Instance ().ClosePanel ();
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Parabéns!";
		details.question = "Informações fornecidas corretamente!\nEnviando ambulância.";
		details.iconImage = ambulanciaIcon;
		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = continueGame;
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
		
		ModalPanel.Instance ().NewChoice (details);
		
		// The marker changes only when enviarAmbulancia reports success; the congratulation panel
		// is shown either way.
		if(ControleAmbulancia.Instance().enviarAmbulancia(terreno)){
			terreno.marker.toAguardandoAmbulanciaMarkerState ();
		}
	}

	public void continueGamePosQuestoesErrada ()
	{
		// Play resumes before the 2-second wait, so the answers stay painted as wrong for those
		// seconds before the quiz closes and the error panel appears.
		ControleQuestion.Instance ().pintaTodasErradas ();
		ControlePause.Instance ().continueGame ();

		StartCoroutine (mostraMensagemErro ());
	}

	public IEnumerator mostraMensagemErro(){
		//espera 2 segundos
		yield return new WaitForSeconds (2);
		ControleQuestion.Instance ().ClosePanel ();
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Errado!";
		details.question = "É muito importante estar sempre bem informado!!\nTente novamente para chamar uma ambulância para esta casa.";
		details.iconImage = erroIcon;
		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = continueGame;
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
		
		ModalPanel.Instance ().NewChoice (details);
	}

	public void continueGame ()
	{
		ControlePause.Instance ().continueGame ();
	}
}
