using System;
using UnityEngine;

/// <summary>
/// Classe que representa um terreno no jogo.
/// </summary>
public abstract class Terreno : MonoBehaviour
{	
	/// <summary>
	/// Referência para o script de Jardim associado a este terreno.
	/// </summary>
	public JardimTerreno jardim;

	/// <summary>
	/// Verdadeiro se este terreno for baldio.
	/// </summary>
	public Boolean baldio;

	/// <summary>
	/// O Prefab de casa.
	/// </summary>
	public GameObject casa;
	
	/// <summary>
	/// O prefab de terreno baldio.
	/// </summary>
	public GameObject terrenoBaldio;

	/// <summary>
	/// O prefab de jardim.
	/// </summary>
	public GameObject jardimPrefab;

	/// <summary>
	/// A posição deste terreno na matriz. 
	/// </summary>
	public Vector2 posicaoMatriz;
	
	/// <summary>
	/// A esquina da casa que está mais próxima do centro da matriz.
	/// Essa posição é utilizada para remover o terrenos mais próximos da casa.
	/// </summary>
	public Vector2 esquinaMaisProxima;

	/// <summary>
	/// A frente da casa.
	/// </summary>
	public Vector2 frenteCasa;

	public Canvas canvas;
	public Marker marker;

	/// <summary>
	/// Referências para as ruas das frentes da casa.
	/// </summary>
	public GameObject ruaFrente1;
	public GameObject ruaFrente2;

	/// <summary>
	/// Referências para as ruas de cima da casa.
	/// </summary>
	public GameObject ruaCima1;
	public GameObject ruaCima2;

	/// <summary>
	/// Referências para as ruas de baixo da casa.
	/// </summary>
	public GameObject ruaBaixo1;
	public GameObject ruaBaixo2;

	/// <summary>
	/// Referências para as ruas dos fundos da casa.
	/// </summary>
	public GameObject ruaFundos1;
	public GameObject ruaFundos2;

	public abstract void AoClicar ();

	/// <summary>
	/// Métodos de remoção de ruas de casas baldias
	/// </summary>
	public void RemoveRuasFrente()
	{
		// Destroy takes effect at frame end. The fields are nulled so null checks, as in
		// arrumaPaiParent, skip them at once.
		Destroy(ruaFrente1);
		Destroy (ruaFrente2);
		ruaFrente1 = null;
		ruaFrente2 = null;
	}

	public void RemoveRuasCima()
	{
		Destroy(ruaCima1);
		Destroy (ruaCima2);
		ruaCima1 = null;
		ruaCima2 = null;
	}

	public void RemoveRuasBaixo()
	{
		Destroy(ruaBaixo1);
		Destroy (ruaBaixo2);
		ruaBaixo1 = null;
		ruaBaixo2 = null;
	}
	/// <summary>
	/// Verificam se o terreno pode receber focos e enfermos
	/// </summary>
	public bool podeReceberFoco(){
		// A plot without a marker never receives anything.
		if (marker == null) {
			return false;
		}

		// Any active site, patient or mosquito blocks a new site; the check order doesn't matter.
		if (marker.temFocoAtivo ()) {
			return false;
		}

		if (marker.temEnfermoAtivo ()) {
			return false;
		}

		if (marker.temMosquitoAtivo ()) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same rules as podeReceberFoco, plus empty lots are refused. An empty lot can get a breeding
	/// site but never a patient.
	/// </summary>
	public bool podeReceberEnfermo(){
		if (marker == null) {
			return false;
		}
		if (marker.temFocoAtivo ()) {
			return false;
		}
		
		if (marker.temEnfermoAtivo ()) {
			return false;
		}
		
		if (marker.temMosquitoAtivo ()) {
			return false;
		}

		if (baldio) {
			return false;
		}

		return true;
	}
	
	public void transformarEmBaldio(bool continuaJogo)
	{
		baldio = true;
	    // Runs on every call, even when baldio was already true, so the count grows each time.
	    ControleBaldio.Instance().addBaldio();

		//troca de sprites			
		casa.SetActive(false);
		terrenoBaldio.SetActive(true);
		jardim.tornarBaldio();
		// With continuaJogo true, the position isn't passed to addPlayerPref and no first-lot
		// message is shown.
		if (!continuaJogo) {
			ControleBaldio.Instance().addPlayerPref(posicaoMatriz);
			ControleBaldio.Instance().mostraMensagemPrimeiroBaldio();
		}
	}

    /// <summary>
    /// Without a marker, this does nothing.
    /// </summary>
    public void realizarAtendimentoAmbulancia()
	{
        if (marker != null)
        {
            marker.toIdleMarkerState();
        }

	}

	/// <summary>
	/// Coloca o objeto de ruas do mapa como Parent de todas as ruas
	/// </summary>
	public void arrumaPaiParent(){
		// Moves the street pieces under the map's street object, so destroying this plot no longer
		// destroys them with it. Null or removed streets are skipped.
		Transform paiRuas = Mapa.Instance ().ruas.transform;

		if (ruaFrente1 != null) {
			ruaFrente1.transform.SetParent (paiRuas);
		}

		if (ruaFrente2 != null) {
			ruaFrente2.transform.SetParent (paiRuas);
		}

		if (ruaBaixo1 != null) {
			ruaBaixo1.transform.SetParent (paiRuas);
		}

		if (ruaBaixo2 != null) {
			ruaBaixo2.transform.SetParent (paiRuas);
		}

		if (ruaCima1 != null) {
			ruaCima1.transform.SetParent (paiRuas);
		}

		if (ruaCima2 != null) {
			ruaCima2.transform.SetParent (paiRuas);
		}

		if (ruaFundos1 != null) {
			ruaFundos1.transform.SetParent (paiRuas);
		}
		
		if (ruaFundos2 != null) {
			ruaFundos2.transform.SetParent (paiRuas);
		}
	}
}
