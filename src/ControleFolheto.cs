/*
 * Runs a paid, timed campaign behind a purchase dialog, a quiz and a cooldown. usarCampanhaFolheto
 * opens the purchase dialog and ok checks the balance before showing a quiz. A correct answer
 * leads through continuarParaAlvo into ControleAlvo's target mode, and ControleAlvo later calls
 * enviaCampanhaProAlvo. That method charges the price, picks a crossing from the camera and starts
 * two coroutines. One counts down the campaign, the other the cooldown, each in 10-second steps
 * that save the remaining seconds to PlayerPrefs. Start reads those keys back so a running
 * campaign or cooldown resumes after a reload.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ControleFolheto : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key for the campaign's remaining seconds; ativarCampanha writes it every tick
    /// and Start resumes the campaign when it reads a value above zero.
    /// </summary>
    public static string PLAYER_PREF_FOLHETO = "folheto";

    /// <summary>
    /// PlayerPrefs key for the cooldown's remaining seconds, written by ativarCooldown and read in
    /// Start.
    /// </summary>
    public static string PLAYER_PREF_COOLDOWN_FOLHETO = "cooldownFolheto";

    /// <summary>
    /// Holds the crossing the campaign was sent to, so a restored campaign keeps its area.
    /// </summary>
    public static string PLAYER_PREF_PONTO_FOLHETO = "pontoFolheto";

    /// <summary>
    /// This and the four delegates below are built once in Awake, and the same instances are handed
    /// to every dialog button that needs them.
    /// </summary>
    private UnityEngine.Events.UnityAction continueAction;

    private UnityEngine.Events.UnityAction continueGamePosQuestoesAcao;

    private UnityEngine.Events.UnityAction continueGamePosQuestoesErradaAcao;

    private UnityEngine.Events.UnityAction continueToAlvoAcao;

    private UnityEngine.Events.UnityAction okAcao;

    public GameObject tvFolheto;

    public Sprite campanhaIcon;

    public Sprite buttonIconLeft;

    public Sprite buttonIconRight;

    /// <summary>
    /// Shown as text in the purchase dialog, compared against the balance in ok, and subtracted
    /// only in enviaCampanhaProAlvo.
    /// </summary>
    private int preco = 150;

    /// <summary>
    /// Rounded crossing-grid coordinates chosen by selecionarPonto or restored in Start;
    /// marcaCasasFolheto doubles them to index the house grid.
    /// </summary>
    public Vector2 pontoSelecionadoMatriz;

    /// <summary>
    /// Length in minutes; enviaCampanhaProAlvo casts it to int, so 1f gives 60 seconds and a
    /// fractional part would be dropped.
    /// </summary>
    private float duracao = 1f;

    /// <summary>
    /// Remaining campaign time in seconds, counted down by 10 per tick; zero means no campaign is
    /// running.
    /// </summary>
    private int tempoFimCampanha;

    /// <summary>
    /// Cooldown length in minutes; 2f becomes 120 seconds in enviaCampanhaProAlvo.
    /// </summary>
    private float tempoCooldown = 2f;

    /// <summary>
    /// Remaining cooldown in seconds; any non-zero value makes the purchase dialog add the wait
    /// message.
    /// </summary>
    private int tempoFimCooldown;

    /// <summary>
    /// True from the start of ativarCampanha until its loop ends; read through isAtiva.
    /// </summary>
    public bool campanhaEmVigor;

    /// <summary>
    /// True while ativarCooldown runs; it hides the buy button in usarCampanhaFolheto.
    /// </summary>
    private bool cooldown;

    private static ControleFolheto controleFolheto;

    public ControleFolheto() {
    }

    /// <summary>
    /// Looks the component up once and caches it; if none is active in the scene it logs an error
    /// and returns null.
    /// </summary>
    public static ControleFolheto Instance()
    {
        if (!controleFolheto) {
            controleFolheto = FindObjectOfType(typeof (ControleFolheto)) as ControleFolheto;
            if (!controleFolheto)
            {
                Debug.LogError("There needs to be one active ControleFolheto script on a GameObject in your scene");
            }
        }
        return controleFolheto;
    }

    /// <summary>
    /// Awake runs before Start and before any dialog can be opened, so the delegates exist before
    /// the first button is wired.
    /// </summary>
    private void Awake() {
        this.okAcao = new UnityEngine.Events.UnityAction(this.ok);
        this.continueAction = new UnityEngine.Events.UnityAction(this.continuarJogo);
        this.continueGamePosQuestoesAcao = new UnityEngine.Events.UnityAction(this.continuarJogoPosQuestoes);
        this.continueGamePosQuestoesErradaAcao = new UnityEngine.Events.UnityAction(this.continuarJogoPosQuestoesErrada);
        this.continueToAlvoAcao = new UnityEngine.Events.UnityAction(this.continuarParaAlvo);
    }
    private void Start() {
        // Tenta recuperar tempo da campanha folheto salvo.
        int tempoFolheto = PlayerPrefs.GetInt(ControleFolheto.PLAYER_PREF_FOLHETO, 0);
        // Only a positive saved value restores the campaign; a missing key reads as 0 and leaves
        // it off.
        if (tempoFolheto > 0) {
            this.tempoFimCampanha = tempoFolheto;
            // The crossing has to be loaded before the coroutine starts, because ativarCampanha
            // calls marcaCasasFolheto on its first step.
            this.pontoSelecionadoMatriz = PlayerPrefsX.GetVector2(ControleFolheto.PLAYER_PREF_PONTO_FOLHETO);

            // Ativa campanha.
            StartCoroutine(this.ativarCampanha());
        }

		// Tenta recuperar cooldown campanha folheto salva.
        int cooldownFolheto = PlayerPrefs.GetInt(ControleFolheto.PLAYER_PREF_COOLDOWN_FOLHETO, 0);
        if (cooldownFolheto > 0) {
            this.tempoFimCooldown = cooldownFolheto;

            // Ativa cooldown.
            StartCoroutine(this.ativarCooldown());
        }
    }

    /// <summary>
    /// Usa a campanha com folhetos.
    /// </summary>
    public void usarCampanhaFolheto() {
		// chama dialog
		ModalPanelDetailsCampanha details = new ModalPanelDetailsCampanha ();
		details.title = "Campanha com Folhetos";

        string mensagemCooldown = string.Empty;
        // The wait text is built from the live counter, so it shows the time left at the moment
        // the dialog opens, in 10-second steps.
        if (this.tempoFimCooldown != 0) {
            mensagemCooldown = "\n\nAguarde " + this.getStringTempoCoolDown() + " para poder utilizar novamente a campanha com folhetos.";
        }

		details.question = "Campanha educativa de prevençao à dengue, veiculada em folhetos. Diminui o surgimento de novos focos da dengue." +
			"\n\nRAIO DE AÇÃO: Médio." + 
			 "\nTEMPO ATIVO: " + this.duracao + " min." +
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
	/// Splits tempoFimCooldown into whole minutes and leftover seconds with integer division and
	/// pluralises each part. For example, 130 gives 2 and 10, producing "2 minutos e 10 segundos";
	/// 60 gives "1 minuto"; 40 gives "40 segundos"; 0 gives an empty string.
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
            if(minuto == 0) {
				retorno = segundo + " segundo";
			} else {
				retorno = retorno + " e " + segundo + " segundo";
			}

            if(segundo > 1) {
				retorno = retorno + "s";
			}
		}
        
        return retorno;
	}

	/// <summary>
	/// Abre questionário para verificar se as dicas estão corretas
	/// </summary>
	private void ok(){
        // A balance equal to the price is enough.
        if(ControleDinheiro.Instance().getTotalDinheiro() >= this.preco) {
			
			// No money is taken here. The quiz only routes to continuarJogoPosQuestoes or
			// continuarJogoPosQuestoesErrada, and ControleQuestion decides which one is right for
			// the GrupoPrevencao_FOCO group.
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
			// A balance below preco ends the flow here, and the close button resumes the game
			// through continuarJogo.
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
        // The game is resumed before the 2-second wait starts, and the quiz panel with its answers
        // marked wrong stays open until mostraMensagemErro closes it.
        ControleQuestion.Instance().pintaTodasErradas();
        ControlePause.Instance().continueGame();
		StartCoroutine(mostraMensagemErro());
	}
	
	/// <summary>
	/// After the pause it closes the quiz and shows the error dialog, whose close button only
	/// resumes the game; to try again the player has to reopen the purchase dialog.
	/// </summary>
	public IEnumerator mostraMensagemErro() {
		
		yield return new WaitForSeconds(2f);

        ControleQuestion.Instance().ClosePanel();
		
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Errado!";
		details.question = "É muito importante estar sempre bem informado!\nTente Novamente.";
		details.iconImage = this.campanhaIcon;
		
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = this.continueAction;
		details.button1Details.buttonBackground = this.buttonIconLeft;
		details.button1Details.buttonTitle = "Fechar";
		
		ModalPanel.Instance().NewChoice(details);
	}

	/// <summary>
	/// This only enters target mode; the charge and the campaign itself wait until
	/// enviaCampanhaProAlvo is called.
	/// </summary>
	private void continuarParaAlvo() {
        // Adiciona campanha na lista para receber eventos de click.
        ControleAlvo.Instance().ativarPanfleto();
		
		ControlePause.Instance().continueGame();
	}

    private void continuarJogo() {
        ControlePause.Instance().continueGame();
    }

    /// <summary>
    /// Ativa a campanha.
    /// </summary>
    public IEnumerator ativarCampanha() {
        this.campanhaEmVigor = true;
        this.marcaCasasFolheto(true);

        this.tvFolheto.SetActive(true);
        // At 1/(1*60) speed each second of the clip spreads over one minute of play, so the
        // animation tracks the campaign length.
        this.tvFolheto.GetComponent<Animator>().speed = 1f / (this.duracao * 60);
        this.tvFolheto.GetComponent<Animator>().Play("BtnFolheto", 0, 0f);

        // Enquanto houver tempoFimCampanha para campanha.
        while (this.tempoFimCampanha > 0) {

            // Aguarda 10 segundos.
            yield return new WaitForSeconds(10);

            // Subtrai 10 a cada 10 segundos.
            tempoFimCampanha = tempoFimCampanha - 10;

            // Salva o tempo da campanha.
            PlayerPrefs.SetInt(ControleFolheto.PLAYER_PREF_FOLHETO, tempoFimCampanha);
        }

        // Clamps the field, because a restored value that is not a multiple of 10 ends below zero;
        // for example, 35 ticks down to 25, 15, 5 and then -5.
        this.tempoFimCampanha = 0;

        this.tvFolheto.SetActive(false);
        
        this.marcaCasasFolheto(false);

        this.campanhaEmVigor = false;
    }

    /// <summary>
    /// The point is the camera centre moved 1.5 units up, converted to crossing coordinates and
    /// rounded to the nearest crossing; for example, (3.4, 5.6) becomes (3, 6). It is saved so
    /// Start can restore the same area.
    /// </summary>
    private void selecionarPonto() {
		Vector2 posicao =  Camera.main.transform.position;
		posicao = new Vector2(posicao.x, posicao.y + 1.5f);
		pontoSelecionadoMatriz = Mapa.obterPosicaoMatrizCruzamentos(posicao);
		pontoSelecionadoMatriz = new Vector2 (Mathf.Round (pontoSelecionadoMatriz.x), Mathf.Round (pontoSelecionadoMatriz.y));
		PlayerPrefsX.SetVector2(ControleFolheto.PLAYER_PREF_PONTO_FOLHETO, pontoSelecionadoMatriz);
	}

	/// <summary>
	/// The point is picked before ativarCampanha starts because the coroutine uses it at once. The
	/// campaign lasts 60 seconds and the cooldown 120, and both run as coroutines at the same time.
	/// </summary>
	public void enviaCampanhaProAlvo() {
		ControleAlvo.Instance().desativar();
		ControleDinheiro.Instance ().aumentaDinheiro (preco * -1);
		// The target is taken from the camera position when the campaign is sent.
		selecionarPonto();

        this.tempoFimCampanha = ((int) this.duracao) * 60;
        StartCoroutine(ativarCampanha());

        // Inicia cooldown.
        this.tempoFimCooldown = ((int)this.tempoCooldown) * 60;
        StartCoroutine(ativarCooldown());
    }

    /// <summary>
    /// Ativa o cooldown.
    /// </summary>
    public IEnumerator ativarCooldown() {
        this.cooldown = true;

        while(this.tempoFimCooldown > 0) {

            // Aguarda 10 segundos.
            yield return new WaitForSeconds(10);

            // Subtrai 10 a cada 10 segundos.
            tempoFimCooldown = tempoFimCooldown - 10;

            // Salva o tempo do cooldown.
            PlayerPrefs.SetInt(ControleFolheto.PLAYER_PREF_COOLDOWN_FOLHETO, tempoFimCooldown);
        }

        this.tempoFimCooldown = 0;
        // Salva tempo 0, para caso algum erro nao zere.
        PlayerPrefs.SetInt(ControleFolheto.PLAYER_PREF_COOLDOWN_FOLHETO, 0);
        this.cooldown = false;
    }

    /// <summary>
    /// Retorna se esta ativa ou nao.
    /// </summary>
    public bool isAtiva() {
		return campanhaEmVigor;
	}
	
	/// <summary>
	/// Doubles the crossing coordinates and scans a square of 5 cells around the result, 11 by 11
	/// cells. For example, crossing (3, 4) covers x 1 to 11 and y 3 to 13. Cells outside the
	/// sizeX*2 by sizeY*2 grid are skipped, and each remaining cell is checked for a Casa
	/// component.
	/// </summary>
	private void marcaCasasFolheto(bool ativar) {
		int x = (int)this.pontoSelecionadoMatriz.x * 2;
		int y = (int)this.pontoSelecionadoMatriz.y * 2;
        Debug.Log ("FOLHETO destino: "+ this.pontoSelecionadoMatriz);
        int raioInfluencia = 5;
		int minimoX = x - raioInfluencia;
		int maximoX = x + raioInfluencia;
		int minimoY = y - raioInfluencia;
		int maximoY = y + raioInfluencia;
		for (int xx = minimoX; xx <= maximoX; xx++) {
			for (int yy = minimoY; yy <= maximoY; yy++) {
				if (xx >= 0 && xx < Mapa.Instance().sizeX * 2 && yy >= 0 && yy < Mapa.Instance().sizeY * 2) {
					GameObject objeto = Mapa.Instance().mapaCasas[xx, yy];
					Casa casa = objeto.GetComponent<Casa>();
					if(casa != null) {
						Debug.Log ("Limpando: " + x +","+ y);
					} else {
						Debug.Log ("Não LIMPOU(jardim): " + x +","+ y);
					}
				}
			}
		}
	}
}
