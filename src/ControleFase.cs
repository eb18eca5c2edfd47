/*
 * Decides when the city grows and when the game is lost. Start reads the current phase from the
 * stored block count; then every 5 seconds outside garden mode it checks time played and cleaned
 * gardens against the phase's thresholds. Passing shows a modal, pauses and saves the other
 * controllers, and the modal's button stores the phase plus 2 and reloads Level1. Failing the
 * growth test instead checks two loss conditions, each leading to fimJogo, which saves records,
 * clears stored progress and offers a return to the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class ControleFase : MonoBehaviour {
	
#region variables
	private static ControleFase controleFase;
	
	private UnityAction continueAction;

	/// <summary>
	/// Holds the stored block-count value, so one number is both phase and map size; 4 is only the
	/// value before Start overwrites it.
	/// </summary>
	public int faseAtual = 4;
	[HideInInspector]
	public float tempoFase4 = 90;
	private int jardinsLimposParaPassarFase4 = 4;
	[HideInInspector]
	public float tempoFase6 = 240;
	private int jardinsLimposParaPassarFase6 = 30;

	private float interval = 5;
	
	public Sprite iconCidade;
	public Sprite iconPrefeitoPerdeu;
	public AudioClip focoAudio;
	
	public Sprite buttonIconLeft;

#endregion

#region Singleton
	public static ControleFase Instance()
	{
		if (!controleFase) {
			controleFase = FindObjectOfType<ControleFase> ();
			if (!controleFase)
				Debug.LogError ("There needs to be one active ControleFase script on a GameObject in your scene");
		}
		
		return controleFase;
	}
#endregion
	
	void Awake( )
	{
		continueAction = new UnityAction(continueGame);
	}

	void Start () {
		faseAtual = PlayerPrefs.GetInt (Mapa.QTDE_QUADRAS, Mapa.QTDE_INICIAL_QUADRAS);
		StartCoroutine(InvokeMethod(verificaFase));
	}
	
	public IEnumerator InvokeMethod(System.Action method)
	{
		// Waits first, so the first check comes 5 seconds after Start.
		while (true)
		{
			yield return new WaitForSeconds(calculaIntervalo());
			method();
		}
	}
	
	private float calculaIntervalo ()
	{
		return interval;
	}
	
	void verificaFase()
	{
		if(ControleJardim.Instance().isModoJardimAtivo){
			return;
		}

		int jardinsLimpos;
		float tempoLimite;
		// Only the starting size uses the 90-second, 4-garden thresholds; every other size uses
		// 240 seconds and 30 gardens.
		if (faseAtual == Mapa.QTDE_INICIAL_QUADRAS) {
			tempoLimite = tempoFase4;
			jardinsLimpos = jardinsLimposParaPassarFase4;
		} else {
			tempoLimite = tempoFase6;
			jardinsLimpos = jardinsLimposParaPassarFase6;
		}
		
		float tempoJogado = ControleTempo.Instance().getTempoJogado();
		
		var tempoPassou = tempoJogado >= tempoLimite;
		// Strictly greater: with a requirement of 4, the fifth cleaned garden passes.
		var limpouAreas = PlayerPrefs.GetInt (ControleJardim.PLAYER_PREF_JARDINS_LIMPOS, 0) > jardinsLimpos;
		// At the largest size the city cannot grow, so only the loss checks run.
		var cresceu = faseAtual < Mapa.TAMANHO_MAXIMO_CIDADE;
		
		var passou = cresceu && tempoPassou && limpouAreas;
		
		if(passou){
			ModalPanelDetails details = new ModalPanelDetails ();
			details.title = "Parabéns!";
			details.question = "Sua cidade cresceu!\nGrandes poderes trazem grandes responsabilidades.";
			details.iconImage = iconCidade;
			details.button1Details = new EventButtonDetails ();
			details.button1Details.unityAction = continueAction;
			details.button1Details.buttonBackground = buttonIconLeft;
			details.button1Details.buttonTitle = "Continuar";
			
			ModalPanel.Instance ().NewChoice (details);

			ControlePause.Instance().pauseGame();

			ControleTempo.Instance().salvar();
			ControleDinheiro.Instance().salvar();
			ControleMosquito.Instance().salvar();
			ControleFocos.Instance().salvar();
			ControleEnfermos.Instance().salvar();

		}else{
			// More hotspots than blocks loses: with 16 blocks the 17th active hotspot ends the
			// game.
			if (ControleFocos.Instance ().numeroFocosAtivos > Mapa.Instance ().getQtdeTotalQuadras ()) {
				var motivo = "Sua cidade ficou infestada de mosquitos!";
				Instance ().fimJogo (motivo);
			} else if (ControleBaldio.Instance ().quantidadeBaldios > Mapa.Instance ().getQtdeTotalQuadras () * 0.2f) {
				// Vacant lots above 20% of the blocks end the game; with 16 blocks the limit is 3.2,
				// so a fourth lot loses. Checked only when the hotspots have not ended the game.
				var motivo = "Muitas pessoas se mudaram de sua cidade!";
				Instance ().fimJogo (motivo);
			} 

		}
	}
	
	void continueGame()
	{
		ControlePause.Instance().continueGame();
		
		// faseAtual + 2 becomes the stored block count that Start reads in the reloaded scene,
		// e.g. 4 becomes 6.
		PlayerPrefs.SetInt(Mapa.QTDE_QUADRAS, faseAtual + 2);

		ControleLoading.Instance ().carregarScene ("Level1");
	}
	
	public void fimJogo(string motivo)
	{
		ControleRecordes.Instance ().salvar ();
		
		GameController.Instance ().limparPlayerPrefs ();
		
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Fim do Jogo!";
		details.question = motivo + "\nAqui não tem problema você perder para o mosquito Aedes aegypti!\nSó não deixe isso acontecer na vida real!";
		details.iconImage = iconPrefeitoPerdeu;
		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = new UnityAction (voltaProMenu);
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Continuar";
		
		ModalPanel.Instance ().NewChoice (details);

		ControlePause.Instance().pauseGame();
	}
	
	public void voltaProMenu()
	{
		Application.LoadLevel ("Menu");
	}
}
