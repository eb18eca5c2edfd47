/*
 * Holds the player's money. It loads the amount from PlayerPrefs (1000 when absent), adds income
 * on a fixed 5-second tick and takes direct additions. The amount is written back on quit or
 * whenever salvar is called. Each change through these methods also refreshes dinheiroText.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class ControleDinheiro : MonoBehaviour {

	private int dinheiro;
	public Text dinheiroText;
	public Sprite moneyIcon;
	public Sprite buttonIconLeft;
	private static ControleDinheiro controleDinheiro;

	private float constMultiplicacaoDinheiro = 0.65f;

	public static int granaInicial = 1000;

	public static string PLAYER_PREF_DINHEIRO = "dinheiro";
	
	public static ControleDinheiro Instance()
	{
		if (!controleDinheiro) {
			controleDinheiro = FindObjectOfType<ControleDinheiro> ();
			if (!controleDinheiro)
				Debug.LogError ("There needs to be one active ControleDinheiro script on a GameObject in your scene");
		}
		
		return controleDinheiro;
	}

	void Start () 
	{
		dinheiro = PlayerPrefs.GetInt (PLAYER_PREF_DINHEIRO, granaInicial);

		StartCoroutine(InvokeMethod(aumentaMoney, 5.0F));
	}

	/// <summary>
	/// Runs the action at once and then after every interval, forever; Start uses it with
	/// aumentaMoney every 5 seconds.
	/// </summary>
	public IEnumerator InvokeMethod(System.Action method, float interval)
	{
		while (true)
		{
			method();
			yield return new WaitForSeconds(interval);
		}
	}

	void aumentaMoney() {
		if (ControlePause.Instance ().isPaused () || ControleJardim.Instance().isModoJardimAtivo) {
			return;
		}
		// Income per tick is the block count times 0.65, truncated: 16 blocks give 10.4, so 10;
		// pause or garden mode skip the tick entirely.
		dinheiro += (int)(Mapa.Instance ().getQtdeTotalQuadras() * constMultiplicacaoDinheiro);

		dinheiroText.text = dinheiro.ToString();
	}
	public void aumentaDinheiro(int valor) {
		dinheiro += valor;
		
		dinheiroText.text = dinheiro.ToString();
	}

	/// <summary>
	/// Shows a test panel, pauses, and adds valor right away; the button only resumes, and the
	/// amount added is the argument, not the figure in the text.
	/// </summary>
	public void aumentaDinheiroModal(int valor) {
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Modo Teste!";
		details.question = "Este botão está disponível apenas durante a fase de testes do aplicativo e lhe dará mais 1000 de dinheiro!";
		details.iconImage = moneyIcon;
		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = new UnityEngine.Events.UnityAction (ControlePause.Instance ().continueGame);
		details.button1Details.buttonBackground = buttonIconLeft;
		details.button1Details.buttonTitle = "Continuar";
		
		ModalPanel.Instance ().NewChoice (details);

		ControlePause.Instance ().pauseGame ();

		aumentaDinheiro (valor);
	}

	public int getTotalDinheiro()
	{
		return dinheiro;
	}

	void OnApplicationQuit(){
		salvar ();
	}

	public void salvar()
	{
		PlayerPrefs.SetInt (PLAYER_PREF_DINHEIRO, dinheiro);
	}
}
