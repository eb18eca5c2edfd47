/// <summary>
/// Which question list a quiz draws from: the sick-resident symptoms or breeding-site prevention.
/// The campaigns ask for GrupoPrevencao_FOCO, the same list ControleQuestion draws for
/// GrupoSintomas_FOCO (listaQuestoesFOCO).
/// </summary>
public enum GrupoQuestoes
{
    GrupoSintomas_FOCO,
    GrupoSintomas_ENFERMO,
    GrupoPrevencao_FOCO = GrupoSintomas_FOCO
}
