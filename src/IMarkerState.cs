/// <summary>
/// One state of a lot's Marker: what a click does, each transition and the end of the timer.
/// </summary>
public interface IMarkerState
{
    void clicou();
    void toIdleMarkerState();
    void toFocoMarkerState();
    void toMosquitoMarkerState();
    void toEnfermoMarkerState();
    void toAguardandoAmbulanciaMarkerState();
    void fimTempo();
}
