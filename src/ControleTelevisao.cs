/*
 * Runs the city-wide TV campaign. usarTelevisao opens a purchase panel, ok checks funds and poses
 * a quiz, and a correct answer charges the price and starts two coroutines: one counts down the
 * active campaign and the other counts down the lock before it can be used again. Both countdowns
 * tick in 10-second steps and write their remaining seconds to PlayerPrefs, so Start can resume
 * them after a reload. A wrong answer shows an error and leaves money and timers untouched. Open
 * panels pause the game, and continueGame resumes it.
 */
using UnityEngine;
using System.Collections;

public class ControleTelevisao : MonoBehaviour {
	private UnityEngine.Events.UnityAction continueAction;
	private UnityEngine.Events.UnityAction continueGamePosQuestoesAction;
	private UnityEngine.Events.UnityAction continueGamePosQuestoesErradaAction;
	private UnityEngine.Events.UnityAction okAction;
	
	public GameObject tvFill;
	public Sprite campanhaIcon;
	public Sprite buttonIconLeft;
	public Sprite buttonIconRight;
	
	public static string PLAYER_PREF_TELEVISAO = "televisao";
	public static string PLAYER_PREF_COOLDOWN_TELEVISAO = "cooldownTelevisao";
	
	private int preco = 400;
	private float duracao = 1.0f; //minutos - tempo campanha ativa
	private float tempoCooldown = 2.0f; // minutos - tempo lock
	
	/// <summary>
	/// These hold the remaining seconds of the campaign and of the lock, not end timestamps, and
	/// zero means the countdown is not running.
	/// </summary>
	private int tempoFimCampanha;
	private int tempoFimCooldown;
	
	/// <summary>
	/// This is public so other scripts can read it directly, and isAtiva returns the same value.
	/// </summary>
	public bool campanhaEmVigor;
	/// <summary>
	/// It is true from the start of ativarCooldown until its countdown ends, and while it is true
	/// usarTelevisao offers no buy button.
	/// </summary>
	private bool cooldown = false;
	
	private static ControleTelevisao controleTelevisao;
	
	/// <summary>
	/// On the first call it finds the scene's instance and caches it; if there is none, it logs an
	/// error and returns null.
	/// </summary>
	public static ControleTelevisao Instance(){
		if (!controleTelevisao){
			controleTelevisao = FindObjectOfType(typeof (ControleTelevisao)) as ControleTelevisao;
			if (!controleTelevisao)
				Debug.LogError ("There needs to be one active ControleTelevisao script on a GameObject in your scene");
		}
		
		return controleTelevisao;
	}
	
	void Awake (){
		// The delegates are created once here, so every panel receives the same action instances.
		okAction = ok;
		continueAction = continueGame;
		continueGamePosQuestoesAction = continueGamePosQuestoes;
		continueGamePosQuestoesErradaAction = continueGamePosQuestoesErrada;
	}
	
	// Use this for initialization
	void Start () {
		//stored in the player instance
		int tempo = PlayerPrefs.GetInt(PLAYER_PREF_TELEVISAO, 0);
		// A saved value above zero means a campaign was still counting down when it was last
		// saved, so it resumes with those seconds left.
		if(tempo > 0){
			tempoFimCampanha = tempo;
			StartCoroutine (ativarCampanha ()); //chama a funcao que ativa a campanha
		}
		
		int tempoCD = PlayerPrefs.GetInt(PLAYER_PREF_COOLDOWN_TELEVISAO, 0);
		if(tempoCD > 0){
			tempoFimCooldown = tempoCD;
			StartCoroutine (ativarCooldown ()); //chama a funcao que ativa o cooldown
		}
	}
	
	public void usarTelevisao(){
		ModalPanelDetailsCampanha details = new ModalPanelDetailsCampanha();
		details.title = "Anúncio na TV:";
		string mensagemCooldown = "";
		// tempoFimCooldown counts seconds and getStringTempoCoolDown formats it, so 125 becomes "2
		// minutos e 5 segundos".
		if(tempoFimCooldown != 0){
			mensagemCooldown = "\n\nAguarde " + getStringTempoCoolDown() + " para poder utilizar novamente a campanha televisiva.";
		}
		details.question = "Campanha educativa de prevenção à dengue veiculada na televisão. Diminui o surgimento de novos focos de dengue.\n\nRAIO DE AÇÃO: Toda cidade.\nTEMPO ATIVO: " + duracao + " min.\nTEMPO PARA USAR NOVAMENTE: " + tempoCooldown + " min"+mensagemCooldown;
		details.preco = preco.ToString();
		details.iconImage = campanhaIcon;
		
		// During the lock, button1Details stays unset and only the exit button is offered.
		if(!cooldown){
			details.button1Details = new EventButtonDetailsCampanha();
			details.button1Details.unityAction = okAction;
			details.button1Details.buttonBackground = buttonIconLeft;
			details.button1Details.buttonTitle = "Comprar";
		}
	
		details.button2Details = new EventButtonDetailsCampanha();
		details.button2Details.unityAction = continueAction;
		details.button2Details.buttonBackground = buttonIconRight;
		details.button2Details.buttonTitle = "Sair";
		
		ModalPanelCampanha.Instance().NewChoice(details);  
		ControlePause.Instance().pauseGame();
	}
	
	private string getStringTempoCoolDown () {
		string str = string.Empty;
        // It splits seconds into whole minutes and the remainder and pluralises each part: 60
        // gives "1 minuto", 45 gives "45 segundos", and 0 gives an empty string.
        int minute = tempoFimCooldown / 60;
        int sec = tempoFimCooldown - (minute * 60);

        if (minute >= 1) {
            str = minute + " minuto";

            if (minute > 1)
            {
                str = str + "s";
            }
        }

        if (sec >= 1) {
            if(minute == 0){
				str = sec + " segundo";
			} else {
				str = str + " e " + sec + " segundo";
			}
			if(sec > 1){
				str = str + "s";
            }
        }

        return str;
	}
	
	/// <summary>
	/// Money is only checked here; the price is taken later, in continueGamePosQuestoes, once the
	/// quiz is answered correctly.
	/// </summary>
	private void ok (){
		// A balance equal to the price is enough.
		if(ControleDinheiro.Instance().getTotalDinheiro() >= preco){
			
				QuestionModalPanelDetails details = new QuestionModalPanelDetails();
				details.title = "Atenção:";
				details.question = "Na elaboração da campanha surgiram algumas dúvidas. Por favor, selecione as informações que são corretas e relevantes ao combate do mosquito Aedes Aegypti.";
				details.iconImage = campanhaIcon;
			
				details.button1Details = new QuestionEventButtonDetails();
				// The quiz panel calls the first action on a correct answer and the second on a
				// wrong one.
				details.button1Details.unityCorretaAction = continueGamePosQuestoesAction;
				details.button1Details.unityErradaAction = continueGamePosQuestoesErradaAction;
				details.button1Details.buttonBackground = buttonIconLeft;
				details.button1Details.buttonTitle = "Responder";
			
				details.resposta1 = "Virar garrafas de cabeça para baixo.";
				details.resposta2 = "Pendurar alho atrás da porta.";
				details.resposta3 = "Colocar areia nos pratos de plantas.";
				details.resposta4 = "Retirar folhas das calhas.";
			
				ControleQuestion.Instance().NewChoice(details, GrupoQuestoes.GrupoPrevencao_FOCO);
				ControleQuestion.Instance().RemoveCloseButton1();
				ControlePause.Instance().pauseGame();
		} else {
			ModalPanelDetails details = new ModalPanelDetails();
			details.title = "Recursos Insuficientes";
			details.question = "Você não possui recursos necessários para disparar esta campanha. É necessário administrar corretamente os recursos para conseguir uma melhor eficiência. Dica: é melhor prevenir do que remediar.";
			details.iconImage = campanhaIcon;
				
			details.button1Details = new EventButtonDetails();
			details.button1Details.unityAction = continueAction;
			details.button1Details.buttonBackground = buttonIconLeft;
			details.button1Details.buttonTitle = "Fechar";
			
			ModalPanel.Instance().NewChoice(details);
		}
	}
	
	private void continueGamePosQuestoes(){
		ControleQuestion.Instance().ClosePanel();
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Parabéns!";
		details.question = "Informações fornecidas corretamente!\nSua campanha está sendo iniciada.";
		details.iconImage = campanhaIcon;
			
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = continueAction;
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
			
		ModalPanel.Instance().NewChoice(details);
		ControlePause.Instance().pauseGame();
		// Passing the negative price to aumentaDinheiro charges it, so a balance of 1000 drops to
		// 600.
		ControleDinheiro.Instance().aumentaDinheiro(-preco);
		// The int cast drops fractional minutes: duracao 1.0 gives 60 seconds here, tempoCooldown
		// 2.0 gives 120 below, and 1.5 would also give 60.
		tempoFimCampanha = ((int) duracao)*60; //duracao em minutos
		StartCoroutine (ativarCampanha ());
		tempoFimCooldown = ((int) tempoCooldown)*60; // lock em minutos
		StartCoroutine (ativarCooldown ());
	}
	
	private void continueGamePosQuestoesErrada(){
		ControleQuestion.Instance().pintaTodasErradas();
		// Play resumes at once, and mostraMensagemErro closes the quiz panel only after two
		// seconds.
		ControlePause.Instance().continueGame();
		StartCoroutine (mostraMensagemErro());
	}
	
	public IEnumerator mostraMensagemErro(){
		yield return new WaitForSeconds(2.0f);
		ControleQuestion.Instance().ClosePanel();
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Errado!";
		details.question = "É muito importante estar sempre bem informado!!\nTente Novamente.";
		details.iconImage = campanhaIcon;
		
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = continueAction;
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
			
		ModalPanel.Instance().NewChoice(details);
	}
	
	private void continueGame(){
		ControlePause.Instance().continueGame();
	}
	
	//######################
	
	public IEnumerator ativarCampanha () {
		campanhaEmVigor = true;
		marcaCasasTelevisao(true);
		tvFill.SetActive(true);
		// Animator speed is the inverse of the countdown length, so 60 seconds gives a speed of
		// 1/60 and a longer campaign plays BtnTV more slowly; Play restarts the animation from
		// normalized time 0.
		tvFill.GetComponent<Animator> ().speed = 1 / (float) tempoFimCampanha;
		tvFill.GetComponent<Animator> ().Play ("BtnTV", 0, 0.0f);

		while(tempoFimCampanha > 0){

			// Each step waits 10 seconds before subtracting, so a value that is not a multiple of
			// 10 runs past zero: 25 ticks to 15, 5 and -5 and ends after 30 seconds.
			yield return new WaitForSeconds(10);

			tempoFimCampanha = tempoFimCampanha - 10;
			PlayerPrefs.SetInt (PLAYER_PREF_TELEVISAO, tempoFimCampanha);
		}

		// The last value saved in the loop is zero or below, and Start treats that as no campaign.
		tempoFimCampanha = 0;
		tvFill.SetActive (false);
		marcaCasasTelevisao(false);
		campanhaEmVigor = false;
	}
	
	public IEnumerator ativarCooldown () {
		cooldown = true;

		while(tempoFimCooldown > 0){

			yield return new WaitForSeconds(10);

			tempoFimCooldown = tempoFimCooldown - 10;
			PlayerPrefs.SetInt (PLAYER_PREF_COOLDOWN_TELEVISAO, tempoFimCooldown);
		}

		tempoFimCooldown = 0;
		// Zero is saved explicitly so a reload never resumes a lock that has already finished.
		PlayerPrefs.SetInt (PLAYER_PREF_COOLDOWN_TELEVISAO, 0);
		cooldown = false;
	}
	
	public bool isAtiva() {
		return campanhaEmVigor;
	}
	
	private void marcaCasasTelevisao(bool ativar) {
		for (int x = 0; x < Mapa.Instance().sizeX * 2; x++)
		{
			for (int y = 0; y < Mapa.Instance().sizeY * 2; y++)
			{
				Casa casa = Mapa.Instance().mapaCasas[x, y].GetComponent<Casa>();
				if (casa != null)
				{
				}
			}
		}
	}
}
