/*
 * Registers hospitals and builds new ones on a chosen plot. createHospital charges the price
 * unless it is restoring a saved game, then swaps the plot and its garden for hospital and garden
 * prefabs. It also updates the map grid, street pieces and saved position lists. Each new hospital
 * goes into a list that pedirAmbulancia asks in order of creation.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;

public class ControleHospital : MonoBehaviour {
	
	/// <summary>
	/// Key of the saved list of hospital grid positions that createHospital adds to.
	/// </summary>
	public static string PLAYER_PREF_POSICAO_HOSPITAIS = "hospitais";
	public static float CUSTO_POR_HOSPITAL = 30f;

	public Sprite hospitalIcon;
	
	public Sprite buttonIconLeft;
	
	public Sprite buttonIconRight;
    
	public GameObject hospitalPrefab;

	/// <summary>
	/// Public, so a value set in the Unity inspector replaces the 750 default.
	/// </summary>
	public int preco = 750;
	private List<GameObject> hospitais = new List<GameObject>();
	private static ControleHospital controleHospital;

	public ControleHospital(){}

	/// <summary>
	/// Looks the component up lazily and caches it; when none exists it logs an error and returns
	/// null.
	/// </summary>
	public static ControleHospital Instance()
	{
		if (!controleHospital)
		{
			controleHospital = FindObjectOfType(typeof (ControleHospital)) as ControleHospital;
			if (!controleHospital)
				Debug.LogError("There needs to be one active ControleHospital script on a GameObject in your scene");
		}
		
		return controleHospital;
	}
	
	public void adicionarHospital(GameObject hospital){
		hospitais.Add(hospital);
	}

	/// <summary>
	/// Asks each hospital in the order they were added and stops at the first that accepts; it
	/// returns false on an empty list or when every one refuses.
	/// </summary>
	public bool pedirAmbulancia(Terreno terreno){
		foreach(GameObject h in hospitais){
			if(h.GetComponent<Hospital>().pedirAmbulancia(terreno)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// When continuandoJogo is true the balance check, the charge and saving are skipped because
	/// the hospital is being restored from saved data.
	/// </summary>
	public void createHospital(Terreno terreno, bool continuandoJogo){

		// Valida se tem recursos para construir novo hospital
		if (continuandoJogo == false && ControleDinheiro.Instance().getTotalDinheiro() < preco) {

			// A balance exactly equal to preco passes the check; below it, only this dialog is
			// shown and nothing is built.
			ModalPanelDetails details = new ModalPanelDetails();
			details.title = "Recursos Insuficientes";
			details.question = "Você não possui recursos necessários para comprar um hospital. É necessário administrar corretamente os recursos para conseguir uma melhor eficiência. Dica: é melhor prevenir do que remediar.";
			details.iconImage = this.hospitalIcon;
			
			details.button1Details = new EventButtonDetails();
			details.button1Details.unityAction = new UnityEngine.Events.UnityAction(continueGame);
			details.button1Details.buttonBackground = this.buttonIconLeft;
			details.button1Details.buttonTitle = "Fechar";

			ModalPanel.Instance().NewChoice(details);
			
		} else {
			
			// Subtrai dinheiro para construção de novo hospital.
			if (continuandoJogo == false) {
				ControleDinheiro.Instance().aumentaDinheiro(preco * -1);
			}

			// Position, parent and grid cell are read before the old plot is destroyed at the end
			// of this branch.
			Vector3 pos = terreno.transform.position;
			Transform pai = terreno.transform.parent;
			
			int x = (int)terreno.posicaoMatriz.x;
			int y = (int)terreno.posicaoMatriz.y;
			
			if (continuandoJogo == false) {
				// The position is moved from the ControleBaldio list to the hospital list, so a
				// reload rebuilds a hospital here.
				GameController.Instance().adicionaPlayerPref(PLAYER_PREF_POSICAO_HOSPITAIS, terreno.posicaoMatriz);
				GameController.Instance().removePlayerPref(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS, terreno.posicaoMatriz);
			}

			GameObject objeto = Instantiate(Instance().hospitalPrefab, pos, Quaternion.identity) as GameObject;
			objeto.transform.SetParent(pai);
			// The new object takes over the old plot's grid cell, so map lookups now find the
			// hospital.
			Mapa.Instance().mapaCasas[x, y] = objeto;
			Terreno t = objeto.GetComponent<Terreno>();
			t.posicaoMatriz = new Vector2(x,y);
			// Integer division maps a plot cell to its crossing; for example, cell (7, 5) gives
			// crossing (3, 2).
			t.esquinaMaisProxima = new Vector2(x / 2, y / 2);
			t.frenteCasa = new Vector2(objeto.transform.position.x - 1.5f, objeto.transform.position.y - 0.75f);
			// Street pieces are dropped from the new object only when the old plot had none on
			// that side.
			if(terreno.ruaCima1 == null && terreno.ruaCima2 == null) {
				t.RemoveRuasCima();
			}
			if(terreno.ruaBaixo1 == null && terreno.ruaBaixo2 == null) {
				t.RemoveRuasBaixo();
			}
			// The cast throws InvalidCastException if the prefab's Terreno component is not a
			// Hospital.
			Hospital hospital = (Hospital)t;
			hospital.atrasHospital = new Vector2(objeto.transform.position.x + 3.5f, objeto.transform.position.y + 1.75f);
			Instance().adicionarHospital(objeto);
			
			// The garden is replaced the same way, using the new hospital's jardimPrefab at the
			// old garden's position and grid cell.
			GameObject jardim = Instantiate(t.jardimPrefab, terreno.jardim.transform.position, Quaternion.identity) as GameObject;
			jardim.transform.SetParent(pai);
			x = (int)terreno.jardim.posicaoMatriz.x;
			y = (int)terreno.jardim.posicaoMatriz.y;
			Mapa.Instance().mapaCasas[x, y] = jardim;
			Terreno t2 = jardim.GetComponent<Terreno>();
			if(terreno.jardim.ruaCima1 == null && terreno.jardim.ruaCima2 == null) {
				t2.RemoveRuasCima();
			}
			if(terreno.jardim.ruaBaixo1 == null && terreno.jardim.ruaBaixo2 == null) {
				t2.RemoveRuasBaixo();
			}
			// The old objects are destroyed only after every field they supply has been read.
			Destroy(terreno.jardim.gameObject);
			Destroy(terreno.gameObject);

		}
	}

    private void continueGame() {
        ControlePause.Instance().continueGame();
    }
}
