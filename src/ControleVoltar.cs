/*
 * Leaves the current scene from the Escape key, a button, or a confirmation modal. voltar either
 * quits the app or loads the scene named in the inspector. When leaving "Level1" it first checks
 * ControleJardim: if its mode is active, only that mode is exited and the scene stays. Otherwise
 * it saves ControleDinheiro, ControleFocos, ControleMosquito and ControleEnfermos before loading.
 */
using UnityEngine;
using UnityEngine.Events;

public class ControleVoltar : MonoBehaviour
{
	public string scene;
	public bool quitGame;

	public Sprite Icon;
	public Sprite buttonIconLeft;
	public Sprite buttonIconRight;
	private UnityAction voltarAction;
	private UnityAction despausarAction;

	void Update()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
            voltar();
		}	
	}

	void Awake()
	{
		voltarAction = new UnityAction (voltar);
		despausarAction = new UnityAction (despausarJogo);
	}

	public void voltar()
	{
		if (quitGame) {
			Application.Quit ();
		} else {
			if(Application.loadedLevelName == "Level1"){
				if (ControleJardim.Instance().isModoJardimAtivo){
					ControleJardim.Instance().sairModoJardim();
					return;
				}
				ControleDinheiro.Instance().salvar();
				ControleFocos.Instance().salvar();
				ControleMosquito.Instance().salvar();
				ControleEnfermos.Instance().salvar();
			}
			Application.LoadLevel (scene);
		}
	}

	public void voltarComPergunta()
    {
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Sair do Jogo";
		details.question= "Você deseja sair do jogo e voltar para o menu inicial?\nSeu progresso será salvo e você poderá continuar o jogo depois.";
		details.iconImage = Icon;

		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = voltarAction;
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle="Sim";

		details.button2Details = new EventButtonDetails ();
		details.button2Details.unityAction = despausarAction;
		details.button2Details.buttonBackground = buttonIconRight;
		details.button2Details.buttonTitle="Não";
		
		ModalPanel.Instance().NewChoice (details);	
		// pauseGame passes false to verificaImagem, so ControlePause opens no modal of its own
		// over this one; "Não" resumes through despausarJogo.
		ControlePause.Instance ().pauseGame ();
	}

	public void despausarJogo()
    {
		ControlePause.Instance ().continueGame ();
	}
}
