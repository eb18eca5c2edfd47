using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Pop-up hint bar that shows a random tip every 30 to 120 seconds after an initial 5 second delay.
/// </summary>
public class HelpPanel : MonoBehaviour {
	//Gameobject relatives to the elements which you want to manipulate
	public Text question;
	public Image iconImage;
	public Button quitButton;
	public Sprite iconPrefeito;
	public Sprite iconHospital;
	public Sprite iconBalde;
	public Sprite iconAmbulancia;
	public Sprite iconInseticida;
	public GameObject helpPanelObject;
	
	public float intervaloMinimo = 30f;
	public float intervaloMaximo = 120f;
	private int probabilidade = 75;
	
	private static HelpPanel helpPanel;
	
	//Singleton
	public static HelpPanel Instance(){
		if (!helpPanel){
			helpPanel = FindObjectOfType(typeof (HelpPanel)) as HelpPanel;
			if (!helpPanel)
				Debug.LogError ("There needs to be one active HelpPanel script on a GameObject in your scene");
		}
		
		return helpPanel;
	}
	
	//The method responsible for display the panel
	public void show(Sprite icone, string mensagem, float tempoEsconder){
		
		// Hints are suppressed while garden mode is active, so that tick shows nothing.
		if (ControleJardim.Instance().isModoJardimAtivo)
        {
            //nao manda mensagem se o modo jardim ta ativo
            return; //finaliza a funcao
        }

		helpPanelObject.SetActive(true);
		
		//Check if the Image asset has been assigned
		if(icone != null)
			iconImage.sprite = icone;
		
		//Check if the message is assigned
		if(mensagem != null)
			question.text = mensagem;
		
		 // Invokes the "hide" method after tempoEsconder seconds.
        Invoke ("hide", tempoEsconder);
	}
	
	public void hide () {
		helpPanelObject.SetActive(false);
	}
	
	void Start () {
			StartCoroutine(InvokeMethod(acompanhamento));
	} 
	
	public IEnumerator InvokeMethod(System.Action method) {
		yield return new WaitForSeconds(5);
		while(true){
			method ();
			yield return new WaitForSeconds(calculaIntervalo());
		}
	}
	
	void acompanhamento(){
		// Integer Range excludes the upper bound, so 0..4 selects one of the five tips evenly.
		int numero = Random.Range(0, 5);
        if(numero == 0){
			show(iconPrefeito, "Lembre-se que prevenir é melhor do que remediar.", 5f);
        }else if (numero == 1){
            show(iconHospital, "Para aumentar o número de ambulâncias, construa novos hospitais.", 5f);
		}else if (numero == 2){
            show(iconBalde, "Limpe rapidamente os possíveis focos do mosquito, não permitindo que eles nasçam.", 5f);
        }else if (numero == 3){
            show(iconAmbulancia, "Em caso de enfermidade, envie uma ambulância para tratar o doente.", 5f);
        }else if (numero == 4){
            show(iconInseticida, "Realize campanhas preventivas para diminuir o número de focos.", 5f);
        }
	}
	
	private float calculaIntervalo () {
		// Float Range includes both bounds, giving a wait between 30 and 120 seconds.
		return Random.Range (intervaloMinimo, intervaloMaximo);
	}
}
