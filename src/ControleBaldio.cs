/*
 * Counts vacant lots and records each lot's matrix position through GameController under the
 * baldios key. When the first lot appears it shows a warning and pauses the game, and the
 * warning's button resumes play. The count starts at whatever the field holds and is not read back
 * from saved preferences here.
 */
using UnityEngine;
using UnityEngine.Events;

public class ControleBaldio : MonoBehaviour {

	public static string PLAYER_PREF_TERRENOS_BALDIOS = "baldios";

	public int quantidadeBaldios;
	private UnityAction continueAction;
	private static ControleBaldio controleBaldio;
	public Sprite baldioIcon;
	public Sprite buttonIconLeft;

	public static ControleBaldio Instance()
	{
		if (!controleBaldio) {
			controleBaldio = FindObjectOfType<ControleBaldio>();
			if (!controleBaldio)
				Debug.LogError ("There needs to be one active ControleBaldio script on a GameObject in your scene");
		}
		
		return controleBaldio;
	}

	void Awake()
	{
		continueAction = new UnityAction(continueGame);
	}

	void Start () {
	}

	public void addBaldio(){
		quantidadeBaldios ++;
	}

	public void addPlayerPref(Vector2 posicaoMatriz){

		GameController.Instance ().adicionaPlayerPref (ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS, posicaoMatriz);
	}

	public void mostraMensagemPrimeiroBaldio(){
		// Only a count of exactly 1 shows the panel, so calling this right after each addBaldio
		// warns on the first lot and stays quiet on later ones.
		if (quantidadeBaldios == 1) {
			ModalPanelDetails details = new ModalPanelDetails ();
			details.title = "Morador se mudou!";
			details.question = "Um dos moradores que estava doente abandonou sua cidade!\nVocê pode usar este terreno para construir um novo hospital, mas cuidado, se muitos moradores se mudarem você perderá o jogo.";
			details.iconImage = baldioIcon;
			details.button1Details = new EventButtonDetails ();
			details.button1Details.unityAction = continueAction;
			details.button1Details.buttonBackground = buttonIconLeft;
			details.button1Details.buttonTitle = "Continuar";
			
			ModalPanel.Instance ().NewChoice (details);

			ControlePause.Instance ().pauseGame ();
		}
	}

	private void continueGame(){
		ControlePause.Instance().continueGame();
	}
}
