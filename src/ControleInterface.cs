/*
 * Switches the on-screen controls between the main layout and the target and garden modes. Each
 * ativar method shows its mode's buttons and hides the main interface. The matching sair method
 * hides them again and restores it. The main interface is hidden by shrinking the left group to
 * zero scale, deactivating the right group and calling ControleNavBar.desliga; restoring reverses
 * this and calls voltaEstadoSalvo.
 */
using UnityEngine;

public class ControleInterface : MonoBehaviour {
	public GameObject botoesEsquerda;
	public GameObject botoesDireita;
	public GameObject botaoEnviarInseticida;
	public GameObject botaoEnviarPanfleto;
	public GameObject botaoVoltar;
	public GameObject botaoSairJogo;
	private static ControleInterface controleInterface;
	
	public ControleInterface(){}
	
	/// <summary>
	/// Looks the component up lazily and caches it; logs an error and returns null when none is
	/// active.
	/// </summary>
	public static ControleInterface Instance()
	{
		if (!controleInterface)
		{
			controleInterface = FindObjectOfType(typeof (ControleInterface)) as ControleInterface;
			if (!controleInterface)
				Debug.LogError("There needs to be one active ControleInterface script on a GameObject in your scene");
		}
		
		return controleInterface;
	}

	public void ativarModoAlvoInseticida(){
		botaoEnviarInseticida.SetActive (true);
		desligarInterfacePrincipal ();
	}

	public void ativarModoAlvoPanfleto(){
		botaoEnviarPanfleto.SetActive (true);
		desligarInterfacePrincipal ();
	}

	/// <summary>
	/// Hides both send buttons whichever target mode was active.
	/// </summary>
	public void sairModoAlvo(){
		botaoEnviarInseticida.SetActive (false);
		botaoEnviarPanfleto.SetActive (false);
		ligarInterfacePrincipal ();
	}

	public void ativarModoJardim(){
		botaoSairJogo.SetActive (false);
		desligarInterfacePrincipal ();
		botaoVoltar.SetActive (true);
	}
	
	public void sairModoJardim(){
		botaoSairJogo.SetActive (true);
		ligarInterfacePrincipal ();
		botaoVoltar.SetActive (false);
	}

	public void desligarInterfacePrincipal(){
		// The left group stays active but is shrunk to zero scale, while the right group is
		// deactivated outright.
		botoesEsquerda.transform.localScale = new Vector3 (0f, 0f, 0f);
		botoesDireita.SetActive(false);
		ControleNavBar.Instance ().desliga ();
	}
	
	public void ligarInterfacePrincipal(){
		botoesEsquerda.transform.localScale = new Vector3 (1f, 1f, 1f);
		botoesDireita.SetActive(true);
		ControleNavBar.Instance ().voltaEstadoSalvo ();
	}
}
