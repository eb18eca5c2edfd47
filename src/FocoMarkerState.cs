/*
 * State for a marker flagging a breeding site in the lot's garden. A click focuses the garden
 * view. When the timer ends, the site turns into a mosquito marker and the house's red tint is
 * reset. Entering the mosquito state from here also registers the terreno with ControleMosquito.
 */
using UnityEngine;
public class FocoMarkerState : IMarkerState
{
    private readonly Marker marker;

    public FocoMarkerState(Marker marker)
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
        Debug.Log("Nao muda pro estado que ja se encontra");
    }

    public void toMosquitoMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconMosquito;
        marker.currentState = marker.mosquitoMarkerState;
        ControleMosquito.Instance().addMosquito(marker.terreno);
    }
    
    public void toEnfermoMarkerState()
    {
        // Only the state reference changes here; the icon and visibility stay as they were.
        marker.currentState = marker.enfermoMarkerState;
    }

    public void toAguardandoAmbulanciaMarkerState()
    {
        marker.currentState = marker.aguardandoAmbulanciaMarkerState;
    }

    public void fimTempo()
    {
        marker.toMosquitoMarkerState();
        // Marker.toFocoMarkerState tints the house red on entry; this removes that tint once the
        // focus has become a mosquito.
        marker.terreno.casa.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
