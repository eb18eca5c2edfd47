/*
 * State for a marker showing a sick resident. A click asks ControleEnfermos to show its question
 * for this terreno. Moving to mosquito re-activates the marker and registers the terreno with
 * ControleMosquito, and moving to ambulance-waiting re-shows it with the ambulance icon. When the
 * fill timer ends, the marker goes back to idle and the terreno is turned into a vacant lot.
 */
using UnityEngine;

public class EnfermoMarkerState : IMarkerState
{
    private readonly Marker marker;
    private float preco = 200;

    public EnfermoMarkerState(Marker marker)
    {
        this.marker = marker;
    }
    
    public void clicou()
    {
        ControleEnfermos.Instance().mostraPergunta(marker.terreno);
    }

    public void toIdleMarkerState()
    {
        marker.imagemIcon.sprite = marker.iconFoco;

        marker.currentState = marker.idleMarkerState;
        marker.esconderMarkerInSeconds();
    }
    
    public void toFocoMarkerState()
    {
        marker.currentState = marker.focoMarkerState;
    }
    
    public void toMosquitoMarkerState()
    {
        // Both the parent and the marker are re-activated, because Marker.inativarMarkerState
        // deactivates both when the marker is hidden.
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconMosquito;
        marker.currentState = marker.mosquitoMarkerState;
        ControleMosquito.Instance().addMosquito(marker.terreno);
    }
    
    public void toEnfermoMarkerState()
    {
        Debug.Log("Nao muda pro estado que ja se encontra");
    }

    public void toAguardandoAmbulanciaMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconAmbulancia;
        marker.currentState = marker.aguardandoAmbulanciaMarkerState;
    }

    public void fimTempo()
    {
        // This goes through Marker rather than this state, so the focus, mosquito and sick
        // registries drop this terreno before transformarEmBaldio runs.
        marker.toIdleMarkerState();
        marker.terreno.transformarEmBaldio(false);
    }
}
