/*
 * Sells a one-shot truck action behind the same purchase dialog, quiz and cooldown flow as
 * ControleFolheto. A correct quiz answer enters ControleAlvo's target mode, and ControleAlvo later
 * calls enviaCampanhaProAlvo. That method charges the price, spawns the truck prefab and starts a
 * 4-minute cooldown. The cooldown's remaining seconds are saved every 10 seconds and restored in
 * Start. The chosen point is not saved.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ControleInseticida : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key for the cooldown's remaining seconds.
    /// </summary>
    public static String PLAYER_PREF_COOLDOWN_INSETICIDA = "cooldownInseticida";

    private UnityEngine.Events.UnityAction continueAction;

    private UnityEngine.Events.UnityAction continueGamePosQuestoesAcao;

    private UnityEngine.Events.UnityAction continueGamePosQuestoesErradaAcao;

    private UnityEngine.Events.UnityAction continueToAlvoAcao;

    private UnityEngine.Events.UnityAction okAcao;

    public GameObject prefabCaminhaoInseticida;

    public Sprite campanhaIcon;

    public Sprite buttonIconLeft;

    public Sprite buttonIconRight;

    private int preco = 750;

    /// <summary>
    /// Cooldown length in minutes; cast to int it becomes 240 seconds.
    /// </summary>
    private float tempoCooldown = 4f;

    /// <summary>
    /// Remaining cooldown in seconds; any non-zero value adds the wait message to the dialog.
    /// </summary>
    private int tempoFimCooldown;

    private bool cooldown;

    /// <summary>
    /// World position picked from the camera; esquinaMaisProximaPonto reads it, so selecionarPonto
    /// has to run first.
    /// </summary>
    private Vector3 pontoSelecionado;

	public ControleInseticida(){}

	private void Awake() {
		this.okAcao = new UnityEngine.Events.UnityAction(this.ok);
		this.continueAction = new UnityEngine.Events.UnityAction(this.continuarJogo);
		this.continueGamePosQuestoesAcao = new UnityEngine.Events.UnityAction(this.continuarJogoPosQuestoes);
		this.continueGamePosQuestoesErradaAcao = new UnityEngine.Events.UnityAction(this.continuarJogoPosQuestoesErrada);
		this.continueToAlvoAcao = new UnityEngine.Events.UnityAction(this.continuarParaAlvo);
	}
    /// <summary>
    /// Only the cooldown is restored; a truck that was already sent is not recreated.
    /// </summary>
    private void Start() {
        // Tenta recuperar cooldown do inseticida salvo.
        int cooldownInseticida = PlayerPrefs.GetInt(ControleInseticida.PLAYER_PREF_COOLDOWN_INSETICIDA, 0);
        if (cooldownInseticida > 0) {
            this.tempoFimCooldown = cooldownInseticida;

            // Ativa cooldown.
            StartCoroutine(this.ativarCooldown());
        }
    }

    /// <summary>
    /// Usa o caminhão inseticida.
    /// </summary>
    public void usarInseticida() {
		// chama dialog
		ModalPanelDetailsCampanha details = new ModalPanelDetailsCampanha ();
		details.title = "Caminhão Inseticida";

        string mensagemCooldown = string.Empty;
        if (this.tempoFimCooldown != 0) {
            mensagemCooldown = "\n\nAguarde " + this.getStringTempoCoolDown() + " para poder utilizar novamente o caminhão inseticida.";
        }

        details.question = "Inseticida. Elimina mosquitos da dengue." + 
			"\n\nRAIO DE AÇÃO: Médio." +
            "\nTEMPO PARA USAR NOVAMENTE: " + this.tempoCooldown + " min" + mensagemCooldown;
        details.preco = preco.ToString();

		details.iconImage = this.campanhaIcon;

		// Se cooldown ativo, desabilita executar campanha.
		if (!this.cooldown) {
			details.button1Details = new EventButtonDetailsCampanha ();
			details.button1Details.unityAction = this.okAcao;
			details.button1Details.buttonBackground = this.buttonIconLeft;
			details.button1Details.buttonTitle = "Comprar";
		}

		details.button2Details = new EventButtonDetailsCampanha ();
		details.button2Details.unityAction = this.continueAction;
		details.button2Details.buttonBackground = this.buttonIconRight;
		details.button2Details.buttonTitle = "Sair";
		ModalPanelCampanha.Instance ().NewChoice (details);

		ControlePause.Instance().pauseGame();
	}

	/// <summary>
	/// Same formatting as in ControleFolheto: 240 gives "4 minutos", 75 gives "1 minuto e 15
	/// segundos", and 45 gives "45 segundos".
	/// </summary>
	private string getStringTempoCoolDown() {
        string retorno = string.Empty;

        int minuto = this.tempoFimCooldown / 60;
        int totalSegundos = minuto * 60;
        int segundo = this.tempoFimCooldown - totalSegundos;

        if (minuto >= 1) {
            retorno = minuto + " minuto";

            if (minuto > 1) {
                retorno = retorno + "s";
            }
        }

        if (segundo >= 1) {
            if (minuto == 0) {
                retorno = segundo + " segundo";
            } else {
                retorno = retorno + " e " + segundo + " segundo";
            }

            if (segundo > 1) {
                retorno = retorno + "s";
            }
        }

        return retorno;
    }

	/// <summary>
	/// Abre questionário para verificar se as dicas estão corretas
	/// </summary>
	private void ok(){
		// A balance equal to the 750 price is enough.
		if(ControleDinheiro.Instance().getTotalDinheiro() >= this.preco) {
			
			// No money moves here; the charge happens in enviaCampanhaProAlvo after a target is
			// chosen.
			QuestionModalPanelDetails questionDetails = new QuestionModalPanelDetails();
			questionDetails.title = "Atenção:";
			questionDetails.question = "Na elaboração da campanha surgiram algumas dúvidas. Por favor, selecione as informações que são corretas e relevantes ao combate do mosquito Aedes Aegypti.";
			questionDetails.iconImage = this.campanhaIcon;
			
			questionDetails.button1Details = new QuestionEventButtonDetails();
			questionDetails.button1Details.unityCorretaAction = this.continueGamePosQuestoesAcao;
			questionDetails.button1Details.unityErradaAction = this.continueGamePosQuestoesErradaAcao;
			questionDetails.button1Details.buttonBackground = this.buttonIconLeft;
			questionDetails.button1Details.buttonTitle = "Responder";
			questionDetails.resposta1 = "Virar garrafas de cabeça para baixo.";
			questionDetails.resposta2 = "Pendurar alho atrás da porta.";
			questionDetails.resposta3 = "Colocar areia nos pratos de plantas.";
			questionDetails.resposta4 = "Retirar folhas das calhas.";
            
			ControleQuestion.Instance().NewChoice(questionDetails, GrupoQuestoes.GrupoPrevencao_FOCO);
			ControleQuestion.Instance().RemoveCloseButton1();

			ControlePause.Instance().pauseGame();
		} else {
			ModalPanelDetails details = new ModalPanelDetails();
			details.title = "Recursos Insuficientes";
			details.question = "Você não possui recursos necessários para disparar esta campanha. É necessário administrar corretamente os recursos para conseguir uma melhor eficiência. Dica: é melhor prevenir do que remediar.";
			details.iconImage = this.campanhaIcon;
			
			details.button1Details = new EventButtonDetails();
			details.button1Details.unityAction = this.continueAction;
			details.button1Details.buttonBackground = this.buttonIconLeft;
			details.button1Details.buttonTitle = "Fechar";
			
			ModalPanel.Instance().NewChoice(details);
		}
	}
	
	/// <summary>
	/// Continua o jogo após as questões.
	/// </summary>
	private void continuarJogoPosQuestoes() {
        ControleQuestion.Instance().ClosePanel();
		
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Parabéns!";
		details.question = "Selecione a localidade e sua campanha será iniciada.";
		details.iconImage = this.campanhaIcon;
		
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = this.continueToAlvoAcao;
		details.button1Details.buttonBackground = this.buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
		
		ModalPanel.Instance().NewChoice(details);
	}
	
	/// <summary>
	/// Continua o jogo após as questões, com resposta errada.
	/// </summary>
	private void continuarJogoPosQuestoesErrada() {
        // The game is resumed before the 2-second wait, and the quiz with its answers marked wrong
        // stays up until mostraMensagemErro closes it.
        ControleQuestion.Instance().pintaTodasErradas();
        ControlePause.Instance().continueGame();
		StartCoroutine(mostraMensagemErro());
	}
	
	public IEnumerator mostraMensagemErro() {
		
		yield return new WaitForSeconds(2f);

        ControleQuestion.Instance().ClosePanel();
		
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Errado!";
		details.question = "É muito importante estar sempre bem informado!!\nTente Novamente.";
		details.iconImage = this.campanhaIcon;
		
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = this.continueAction;
		details.button1Details.buttonBackground = this.buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
		
		ModalPanel.Instance().NewChoice(details);
	}
	
	/// <summary>
	/// Enters truck target mode; nothing is charged until enviaCampanhaProAlvo runs.
	/// </summary>
	private void continuarParaAlvo() {
        // Adiciona campanha na lista para receber eventos de click.
        ControleAlvo.Instance().ativarInseticida();

        ControlePause.Instance().continueGame();
	}
	
	private void continuarJogo() {
		ControlePause.Instance().continueGame();
	}

    /// <summary>
    /// Charges, sends the truck at once, then sets 240 seconds of cooldown and starts counting it
    /// down.
    /// </summary>
    public void enviaCampanhaProAlvo() {
		ControleAlvo.Instance().desativar();
		ControleDinheiro.Instance ().aumentaDinheiro (preco * -1);

        this.ativarCampanha();

        // Inicia cooldown.
        this.tempoFimCooldown = ((int) this.tempoCooldown) * 60;
        StartCoroutine(ativarCooldown());
    }

	/// <summary>
	/// Runs synchronously; selecionarPonto runs first because both the spawn point and the truck's
	/// target are derived from pontoSelecionado.
	/// </summary>
	public void ativarCampanha() {
		selecionarPonto ();
		GameObject caminhaoObj = Instantiate (this.prefabCaminhaoInseticida, pontoOrigemCaminhao(), Quaternion.identity) as GameObject;
		CaminhaoInseticida caminhao = caminhaoObj.GetComponent<CaminhaoInseticida>();
		caminhao.pontoSelecionado = this.esquinaMaisProximaPonto();
	}

	#region Posicao
	/// <summary>
	/// Takes the camera centre 1.5 units up; the two-argument Vector3 constructor sets z to 0.
	/// </summary>
	private void selecionarPonto() {

		pontoSelecionado = Camera.main.transform.position;
		pontoSelecionado = new Vector3 (pontoSelecionado.x, pontoSelecionado.y + 1.5f);
	}
	
	/// <summary>
	/// Rounds the point to the nearest crossing, converts that crossing back to screen space and
	/// moves it 1.5 units down.
	/// </summary>
	private Vector3 esquinaMaisProximaPonto() {
		Vector3 posicaoMatriz = Mapa.obterPosicaoMatrizCruzamentos (pontoSelecionado);
		posicaoMatriz = new Vector3 (Mathf.Round (posicaoMatriz.x), Mathf.Round (posicaoMatriz.y));
		Vector3 posicaoTela = Mapa.obterPosicaoTela (new Vector3 (posicaoMatriz.x, posicaoMatriz.y));
		posicaoTela = new Vector3 (posicaoTela.x, posicaoTela.y - 1.5f);
		return posicaoTela;
	}
	
	/// <summary>
	/// Converts the target back to grid coordinates, keeps its x and sets y to 0, so the truck
	/// starts on grid row 0 in the same column.
	/// </summary>
	private Vector3 pontoOrigemCaminhao() {
		Vector3 destino = esquinaMaisProximaPonto ();
		Vector3 origem = Mapa.obterPosicaoMatrizCruzamentos (destino);
		return Mapa.obterPosicaoTela(new Vector3 (origem.x, 0));
	}
	#endregion

	/// <summary>
	/// Ticks every 10 seconds and saves after each step; 240 seconds take 24 ticks before the final
	/// 0 is written.
	/// </summary>
	public IEnumerator ativarCooldown() {
        this.cooldown = true;
        
        while (this.tempoFimCooldown > 0) {
            
            // Aguarda 10 segundos.
            yield return new WaitForSeconds(10);
            
            // Subtrai 10 a cada 10 segundos.
            tempoFimCooldown = tempoFimCooldown - 10;
            
            // Salva o tempo do cooldown.
            PlayerPrefs.SetInt(ControleInseticida.PLAYER_PREF_COOLDOWN_INSETICIDA, tempoFimCooldown);
        }

        // Clamps a restored value that is not a multiple of 10, which ends below zero.
        this.tempoFimCooldown = 0;
        // Salva tempo 0, para caso algum erro nao zere.
        PlayerPrefs.SetInt(ControleInseticida.PLAYER_PREF_COOLDOWN_INSETICIDA, 0);
        this.cooldown = false;
    }
}
