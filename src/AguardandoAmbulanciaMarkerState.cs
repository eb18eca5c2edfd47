/*
 * State a marker enters while its Casa waits for an ambulance. Clicks and fimTempo do nothing, and
 * most transitions only swap the marker's current state. Returning to idle restores the focus
 * icon, takes one off the house's sick count (the count IdleMarkerState raised when it entered the
 * sick state) and schedules the marker to hide.
 */
using UnityEngine;

public class AguardandoAmbulanciaMarkerState : IMarkerState
{
    private readonly Marker marker;

    public AguardandoAmbulanciaMarkerState(Marker marker)
    {
        this.marker = marker;
    }

    public void clicou()
    {
    }

    public void toIdleMarkerState()
    {
        marker.imagemIcon.sprite = marker.iconFoco;

        // The cast requires the marker's terreno to be a Casa; any other Terreno type throws
        // InvalidCastException here.
        var terreno = (Casa)marker.terreno;
        terreno.quantidadeEnfermosNesteTerreno--;

        marker.currentState = marker.idleMarkerState;
        marker.esconderMarkerInSeconds();
    }
    public void toFocoMarkerState()
    {
        marker.currentState = marker.focoMarkerState;
    }
    public void toMosquitoMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconMosquito;
        marker.currentState = marker.mosquitoMarkerState;
    }
    public void toEnfermoMarkerState()
    {
        marker.currentState = marker.enfermoMarkerState;
    }
    public void toAguardandoAmbulanciaMarkerState()
    {
        Debug.Log("Nao muda pro estado que ja se encontra");
    }
    public void fimTempo() { }
}
