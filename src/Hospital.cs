using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// Hospital owning two hidden ambulances, each registered with ControleAmbulancia when created.
/// </summary>
public class Hospital : Terreno {
	public GameObject ambulancia1;
	public GameObject ambulancia2;
	public Vector2 atrasHospital;
	public int numTotalAmbulancias;
	public List<Ambulancia> ambulancias = new List<Ambulancia>();
	public GameObject prefabAmbulancia;
	
	void Start () {
		GameObject ambul = Instantiate(prefabAmbulancia, atrasHospital, Quaternion.identity) as GameObject;
		Ambulancia heliambul = ambul.GetComponent<Ambulancia>();
		heliambul.hospitalOrigem = this;
		// Ambulances start hidden until dispatched.
		heliambul.gameObject.SetActive(false);
		ambulancias.Add(heliambul);
		ControleAmbulancia.Instance().addAmbulancia();
		
		ambul = Instantiate(prefabAmbulancia, atrasHospital, Quaternion.identity) as GameObject;
		Ambulancia heliambul2 = ambul.GetComponent<Ambulancia>();
		heliambul2.hospitalOrigem = this;
		heliambul2.gameObject.SetActive(false);
		ambulancias.Add(heliambul2);
		ControleAmbulancia.Instance().addAmbulancia();
	}
	
	/// <summary>
	/// Sends the first available ambulance in list order; false when all are busy.
	/// </summary>
	public bool pedirAmbulancia(Terreno terreno){
		foreach (var ambul in ambulancias) {
			if (ambul.isDisponivel()){
				ambul.enviarAmbulancia(terreno);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Hides ambulance1 if shown, otherwise ambulance2, even if that one is already hidden.
	/// </summary>
	public void hideAmbulancia() { 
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
