using UnityEngine;

/// <summary>
/// Shows a four-step welcome tutorial whenever the scene starts with the tutorial flag at 0. Start
/// checks the flag in PlayerPrefs, marks it done at once and opens the first message. Each
/// message's button action then opens the next one, and every step pauses the game again. Only the
/// last step's button, Começar, resumes play through continueGame. GameController.limparPlayerPrefs
/// resets the flag to 0, so a cleared save shows the tutorial again.
/// </summary>
public class ControleTutorial : MonoBehaviour {
	public Sprite iconMensagem1;
	public Sprite iconMarkerAgua;
	public Sprite iconMarkerEnfermo;
	public Sprite iconMarkerInseticida;
	public Sprite iconMarkerTV;
	public Sprite buttonIcon;
	public static string PLAYER_PREFS_TUTORIAL = "tutorial";
	
	private static ControleTutorial controleTutorial;
	
	/// <summary>
	/// On the first call it finds the scene's instance and caches it; if there is none, it logs an
	/// error and returns null.
	/// </summary>
	public static ControleTutorial Instance(){
		if (!controleTutorial){
			controleTutorial = FindObjectOfType(typeof (ControleTutorial)) as ControleTutorial;
			if (!controleTutorial)
				Debug.LogError ("There needs to be one active ControleTutorial script on a GameObject in your scene");
		}
		
		return controleTutorial;
	}
	
	// Use this for initialization
	void Start () {
		int tutorialExecutado = PlayerPrefs.GetInt(PLAYER_PREFS_TUTORIAL, 0);
		// The flag is set to 1 before the first message opens, so the tutorial counts as shown
		// even if the player never reaches the last step.
		if(tutorialExecutado == 0){
			PlayerPrefs.SetInt(PLAYER_PREFS_TUTORIAL, 1);
			carregaPrimeiraMensagem();
		}
	}
	
	private void carregaPrimeiraMensagem(){
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Novo Jogo!";
		details.question = "Olá, seja bem-vindo ao Cidade em Foco!\nSua missão é manter nossa pequena cidadezinha livre do mosquito Aedes aegypti.";
		details.alinhamentoQuestion = TextAnchor.MiddleLeft;
		details.iconImage = iconMensagem1;
		details.button1Details = new EventButtonDetails();
		// Chaining the steps through unityAction makes them run strictly in order, and each
		// handler builds a fresh ModalPanelDetails for its own panel.
		details.button1Details.unityAction = carregaSegundaMensagem;
		details.button1Details.buttonBackground = buttonIcon;
		details.button1Details.buttonTitle = "Próxima";
		// The first three steps set buttonQuit and remove the first close button after NewChoice,
		// while the last step does neither.
		details.buttonQuit = true;
		ModalPanel.Instance().NewChoice(details);
		ModalPanel.Instance().RemoveCloseButton1();
		ControlePause.Instance().pauseGame();
	}
	
	private void carregaSegundaMensagem(){
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Instruções básicas";
		details.question = "- Clique nas casas com possíveis focos do mosquito a fim de limpá-las.\n\n";
		details.question += "- Enfermos aparecem na vizinhança de casas com mosquitos e devem ser tratados clicando no ícone.\n";
		details.alinhamentoQuestion = TextAnchor.MiddleLeft;
		details.iconImage = iconMarkerAgua;
		details.iconImage2 = iconMarkerEnfermo;
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = carregaTerceiraMensagem;
		details.button1Details.buttonBackground = buttonIcon;
		details.button1Details.buttonTitle = "Próxima";
		details.buttonQuit = true;
		ModalPanel.Instance().NewChoice(details);
		ModalPanel.Instance().RemoveCloseButton1();
		ControlePause.Instance().pauseGame();
	}
	
	private void carregaTerceiraMensagem(){
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Instruções básicas!";
		// Unlike the other steps, this one starts its text with += onto whatever a new
		// ModalPanelDetails holds in question, instead of assigning it.
		details.question += "- Use a fumaça inseticida para matar os mosquitos já existentes.\n\n";
		details.question += "- Use campanha televisiva ou por folheto para diminuir a incidência de focos.\n";
		details.alinhamentoQuestion = TextAnchor.MiddleLeft;
		details.iconImage = iconMarkerInseticida;
		details.iconImage2 = iconMarkerTV;
		details.button1Details = new EventButtonDetails();
		details.button1Details.unityAction = carregaQuartaMensagem;
		details.button1Details.buttonBackground = buttonIcon;
		details.button1Details.buttonTitle = "Próxima";
		details.buttonQuit = true;
		ModalPanel.Instance().NewChoice(details);
		ModalPanel.Instance().RemoveCloseButton1();
		ControlePause.Instance().pauseGame();
	}
	
	private void carregaQuartaMensagem(){
		ModalPanelDetails details = new ModalPanelDetails();
		details.title = "Vamos lá!";
		details.question = "Se sua cidade ficar com mais de 50% das propriedades com focos do mosquito ou 10% da população se mudar, você perderá esta luta!";
		details.alinhamentoQuestion = TextAnchor.MiddleLeft;
		details.iconImage = iconMensagem1;
		details.button1Details = new EventButtonDetails();
		// Only this button resumes the game; the earlier steps keep it paused from one panel to
		// the next.
		details.button1Details.unityAction = continueGame;
		details.button1Details.buttonBackground = buttonIcon;
		details.button1Details.buttonTitle = "Começar";
		ModalPanel.Instance().NewChoice(details);
		ControlePause.Instance().pauseGame();
	}
	
	private void continueGame(){
		ControlePause.Instance().continueGame();
	}
}
