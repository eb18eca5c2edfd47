using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// Manages a hospital plot that owns two ambulances. Start instantiates both at atrasHospital,
/// hides them and registers each with ControleAmbulancia. pedirAmbulancia sends the first available
/// one in creation order and returns false when both are busy. The empty AoClicar override makes
/// the plot ignore clicks.
/// </summary>
public class Hospital : Terreno {
	public GameObject ambulancia1;
	public GameObject ambulancia2;
	public Vector2 atrasHospital;
	public int numTotalAmbulancias;
	public List<Ambulancia> ambulancias = new List<Ambulancia>();
	public GameObject prefabAmbulancia;
	
	void Start () {
		GameObject ambulanciaObj = Instantiate(prefabAmbulancia, atrasHospital, Quaternion.identity) as GameObject;
		Ambulancia primeiraAmbulancia = ambulanciaObj.GetComponent<Ambulancia>();
		primeiraAmbulancia.hospitalOrigem = this;
		primeiraAmbulancia.gameObject.SetActive(false);
		ambulancias.Add(primeiraAmbulancia);
		ControleAmbulancia.Instance().addAmbulancia();
		
		ambulanciaObj = Instantiate(prefabAmbulancia, atrasHospital, Quaternion.identity) as GameObject;
		Ambulancia segundaAmbulancia = ambulanciaObj.GetComponent<Ambulancia>();
		segundaAmbulancia.hospitalOrigem = this;
		segundaAmbulancia.gameObject.SetActive(false);
		ambulancias.Add(segundaAmbulancia);
		ControleAmbulancia.Instance().addAmbulancia();
	}
	
	public bool pedirAmbulancia(Terreno terreno){
		foreach (var ambulancia in ambulancias) {
			if (ambulancia.isDisponivel()){
				ambulancia.enviarAmbulancia(terreno);
				return true;
			}
		}
		return false;
	}
	
	public void hideAmbulancia() { 
        // hideAmbulancia and devolveAmbulancia act on the two assigned ambulancia1 and ambulancia2
        // objects, not on the instantiated list: hiding deactivates ambulancia1 if it is active,
        // and returning activates ambulancia1 if it is inactive, otherwise ambulancia2.
        if(ambulancia1.activeSelf){
            ambulancia1.SetActive(false);
        }else{
            ambulancia2.SetActive(false);
        }
    }
	
	public override void AoClicar() {
		//sobrescreve para nao aparecer as opcoes
	}
	
	public void sairMenu () {
	}

    public void devolveAmbulancia() {
        if(!ambulancia1.activeSelf){
            ambulancia1.SetActive(true);
        }else{
            ambulancia2.SetActive(true);
        }
    }
}
