/*
 * State for a marker showing a mosquito on the lot. A click focuses the lot's garden, as in the
 * foco state. Returning to idle restores the focus icon and hides the marker. Moving to foco, sick
 * or ambulance-waiting only swaps currentState, and fimTempo does nothing.
 */
using UnityEngine;

public class MosquitoMarkerState : IMarkerState
{
    private readonly Marker marker;

    public MosquitoMarkerState(Marker marker)
    {
        this.marker = marker;
    }

    public void clicou()
    {
        marker.terreno.jardim.focalizarJardim();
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
        Debug.Log("Nao muda pro estado que ja se encontra");
    }
    
    public void toEnfermoMarkerState()
    {
        marker.currentState = marker.enfermoMarkerState;
    }

    public void toAguardandoAmbulanciaMarkerState()
    {
        marker.currentState = marker.aguardandoAmbulanciaMarkerState;
    }

    public void fimTempo()
    {
    }
}
