/*
 * Idle state that Marker.Awake installs and returns to, from which every other state can be
 * entered. Each transition out of idle re-activates the marker and its parent, picks the matching
 * icon and sets the new state. Entering foco or enfermo also increments the Casa's focus or sick
 * counter. AguardandoAmbulanciaMarkerState's return to idle later decrements the sick counter.
 */
using UnityEngine;

public class IdleMarkerState : IMarkerState
{
    private readonly Marker marker;

    public IdleMarkerState(Marker marker)
    {
        this.marker = marker;
    }

    public void clicou()
    {
    }

    public void toIdleMarkerState()
    {
        // Re-entering idle from idle still restores the focus icon and starts the hide coroutine,
        // which is how Marker.Awake hides a new marker.
        marker.imagemIcon.sprite = marker.iconFoco;
        marker.currentState = marker.idleMarkerState;
        marker.esconderMarkerInSeconds();
    }

    public void toFocoMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconFoco;

        // The cast requires a Casa; a lot of another Terreno type throws InvalidCastException
        // before the state changes.
        var terreno = (Casa)marker.terreno;
        terreno.quantidadeFocosNesteTerreno++;

        marker.currentState = marker.focoMarkerState;
    }

    public void toMosquitoMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconMosquito;
        marker.currentState = marker.mosquitoMarkerState;
        // Of the transitions out of idle, only this one registers the lot with a controller; the
        // others only change the icon, counters and state.
        ControleMosquito.Instance().addMosquito(marker.terreno);
    }

    public void toEnfermoMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconEnfermo;

        var terreno = (Casa)marker.terreno;
        terreno.quantidadeEnfermosNesteTerreno++;

        marker.currentState = marker.enfermoMarkerState;
    }

    public void toAguardandoAmbulanciaMarkerState()
    {
        marker.transform.parent.gameObject.SetActive(true);
        marker.gameObject.SetActive(true);
        marker.imagemIcon.sprite = marker.iconAmbulancia;
        marker.currentState = marker.aguardandoAmbulanciaMarkerState;
    }

    public void fimTempo() { }
}
