/*
 * Each test starts a game through the Jogo host, with a fresh game from Jogo.Novo or saved
 * PlayerPrefs from Jogo.Salvo. It then feeds the host text commands (click, wait, tap, drag, key)
 * and checks the dialog text they return and the state of the controller singletons. Responder
 * answers the prevention quiz that every campaign shown here asks before it starts. Saving and
 * resuming is done by pressing Escape and clicking ContinuarJogo, which lets two tests check that
 * campaign timers and areas survive a reload.
 */
using UnityEngine;
using Xunit;

public class TestesCampanhas
{
    /// <summary>
    /// These three answers, clicked together, give the "campaign starting" reply in the first test;
    /// picking the garlic answer instead gives "Errado!" and no campaign.
    /// </summary>
    static readonly string[] prevencao = { "Virar garrafas de cabeça para baixo.", "Colocar areia nos pratos de plantas.", "Retirar folhas das calhas." };

    static string Responder(Jogo jogo)
    {
        foreach (string r in prevencao) jogo.Fazer("click " + r);
        return jogo.Fazer("click Responder");
    }

    [Fact]
    public void CampanhaNaTelevisaoCobraDuraUmMinutoEEsperaDois()
    {
        Jogo jogo = Jogo.Novo();
        // No new sites or sick residents, whose dialogs would pause the two minutes.
        ControleFocos.Instance().StopAllCoroutines();
        ControleEnfermos.Instance().StopAllCoroutines();
        Assert.Contains("Anúncio na TV:", jogo.Fazer("click Televisao"));
        Assert.Contains("Quais destas ações evitam focos", jogo.Fazer("click Comprar"));
        Assert.Contains("Sua campanha está sendo iniciada.", Responder(jogo));
        jogo.Fazer("click Fechar");
        Assert.Equal(600, ControleDinheiro.Instance().getTotalDinheiro());
        Assert.True(ControleTelevisao.Instance().campanhaEmVigor);
        // 60.1 s is just past the one-minute campaign, so it has ended but the cooldown has a full
        // minute left, hence "Aguarde 1 minuto" and no Comprar button.
        jogo.Fazer("wait 60.1");
        Assert.False(ControleTelevisao.Instance().campanhaEmVigor);
        string dialogo = jogo.Fazer("click Televisao");
        Assert.Contains("Aguarde 1 minuto para poder utilizar novamente", dialogo);
        Assert.DoesNotContain("Comprar", dialogo);
        // A further 61 s passes the second minute, so the TV offers Comprar again.
        jogo.Fazer("click Sair", "wait 61");
        Assert.Contains("Comprar", jogo.Fazer("click Televisao"));
    }

    [Fact]
    public void TemposDaCampanhaVoltamComOJogoSalvo()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Fazer("click Televisao", "click Comprar");
        Responder(jogo);
        // The game is saved and resumed 20.1 s into the campaign, while the one-minute campaign is
        // still running.
        jogo.Fazer("click Fechar", "wait 20.1", "key Escape", "click ContinuarJogo", "wait 1");
        Assert.True(ControleTelevisao.Instance().campanhaEmVigor);
        // Two minutes in all (campaign plus wait) minus the 20 s already spent gives 100 s, shown
        // as 1 minute and 40 seconds.
        Assert.Contains("Aguarde 1 minuto e 40 segundos", jogo.Fazer("click Televisao"));
    }

    [Fact]
    public void RespostaErradaOuFaltaDeDinheiroNaoIniciaCampanha()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Fazer("click Televisao", "click Comprar", "click Pendurar alho atrás da porta.", "click Responder");
        Assert.Contains("Errado!", jogo.Fazer("wait 2.1"));
        jogo.Fazer("click Fechar");
        // Adds whatever brings the balance to exactly 399, a negative amount when the player holds
        // more; the assertion after it shows that 399 is too little for the TV campaign.
        ControleDinheiro.Instance().aumentaDinheiro(399 - ControleDinheiro.Instance().getTotalDinheiro());
        Assert.Contains("Recursos Insuficientes", jogo.Fazer("click Televisao", "click Comprar"));
        Assert.False(ControleTelevisao.Instance().campanhaEmVigor);
    }

    [Fact]
    public void FolhetoEscolheOPontoDaCameraEMudaAInterface()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Fazer("click Folheto", "click Comprar");
        Assert.Contains("Selecione a localidade", Responder(jogo));
        string alvo = jogo.Fazer("click Fechar");
        Assert.Contains("mostra HUD/EnviarPanfleto", alvo);
        Assert.Contains("esconde HUD/BotoesDireita", alvo);
        Assert.True(ControleAlvo.Instance().ativo);
        // The drag moves the camera before sending, and the chosen matrix point (3, 2) checked
        // below comes from where the camera ends up.
        jogo.Fazer("drag 400 240 200 240", "click EnviarPanfleto");
        Assert.False(ControleAlvo.Instance().ativo);
        Assert.Equal(850, ControleDinheiro.Instance().getTotalDinheiro());
        Assert.True(ControleFolheto.Instance().campanhaEmVigor);
        Assert.Equal(new Vector2(3, 2), ControleFolheto.Instance().pontoSelecionadoMatriz);
        // A campaign resumed with the saved game keeps its area, wherever the camera starts.
        jogo.Fazer("wait 10.1", "key Escape", "click ContinuarJogo", "wait 1");
        Assert.True(ControleFolheto.Instance().campanhaEmVigor);
        Assert.Equal(new Vector2(3, 2), ControleFolheto.Instance().pontoSelecionadoMatriz);
    }

    [Fact]
    public void CaminhaoLimpaOsMosquitosAoAlcanceEDeixaOsOutros()
    {
        Jogo jogo = Jogo.Salvo(() =>
        {
            PlayerPrefs.SetInt(Mapa.QTDE_QUADRAS, 8);
            PlayerPrefs.SetInt(Mapa.MAPA_SEED, 4242);
            PlayerPrefs.SetInt(ControleTutorial.PLAYER_PREFS_TUTORIAL, 1);
            // Two mosquitoes are saved, one on lot (6, 6) and one on lot (14, 14); the truck is
            // expected to reach only the first.
            PlayerPrefsX.SetVector3Array(ControleMosquito.PLAYER_PREF_POSICAO_MOSQUITO, new[] { new Vector3(6, 6, 0), new Vector3(14, 14, 0) });
        });
        jogo.Fazer("click ContinuarJogo", "wait 1");
        // No new sites, which could turn into mosquitoes on the lots the truck cleaned.
        ControleFocos.Instance().StopAllCoroutines();
        jogo.Fazer("click Inseticida", "click Comprar");
        Responder(jogo);
        jogo.Fazer("click Fechar", "click EnviarInseticida");
        Assert.Equal(ControleDinheiro.granaInicial - 750 + 41, ControleDinheiro.Instance().getTotalDinheiro());
        Assert.NotNull(GameObject.FindObjectOfType<CaminhaoInseticida>());
        // Thirty seconds let the truck run its route, start and stop its smoke, and be destroyed,
        // which the next three assertions check.
        jogo.Fazer("wait 30");
        Assert.Contains("START Fumacinha", jogo.saida);
        Assert.Contains("STOP Fumacinha", jogo.saida);
        Assert.Null(GameObject.FindObjectOfType<CaminhaoInseticida>());
        GameObject[,] casas = Mapa.Instance().mapaCasas;
        Assert.False(casas[6, 6].GetComponent<Terreno>().marker.temMosquitoAtivo());
        Assert.True(casas[14, 14].GetComponent<Terreno>().marker.temMosquitoAtivo());
        // The inseticide cooldown message still shows 3 minutes and 30 seconds after the 30-second
        // wait.
        Assert.Contains("Aguarde 3 minutos e 30 segundos", jogo.Fazer("click Inseticida"));
    }
}
