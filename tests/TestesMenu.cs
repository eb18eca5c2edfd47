/*
 * Covers the menu scene: starting over a saved game, continuing after a restart, records, help,
 * credits, the loading screen, the test modal and quitting. Tests click menu buttons through
 * Jogo.Fazer and inspect the active scene, the saved PlayerPrefs and the logged output.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TestesMenu
{
    [Fact]
    public void NovoJogoComJogoSalvoPerguntaAntes()
    {
        Jogo jogo = Jogo.Novo();
        // Keeps the saved seed so the test can show that Cancelar leaves it unchanged and
        // Confirmar replaces it.
        int seed = PlayerPrefs.GetInt(Mapa.MAPA_SEED);
        jogo.Fazer("key Escape", "wait 1");
        string saida = jogo.Fazer("click NovoJogo");
        Assert.Contains("Novo Jogo", saida);
        jogo.Fazer("click Cancelar");
        Assert.Equal(seed, PlayerPrefs.GetInt(Mapa.MAPA_SEED));
        jogo.Fazer("click NovoJogo", "click Confirmar", "wait 1");
        Assert.NotEqual(seed, PlayerPrefs.GetInt(Mapa.MAPA_SEED));
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Contains("Novo Jogo!", jogo.saida);
    }

    [Fact]
    public void ContinuarRefazAMesmaCidadeDepoisDeSairDoPrograma()
    {
        Jogo jogo = new Jogo();
        // The Continuar button is hidden while no game is saved.
        Assert.False(GameObject.FindObjectOfType<ControleMenu>().botaoContinuarJogo.gameObject.activeSelf);
        // Clicks through the tutorial pages, then plays for 25 seconds so there is state to save.
        jogo.Fazer("click NovoJogo", "wait 1", "click Próxima", "click Próxima", "click Próxima", "click Começar", "wait 25");
        string[] nomes = Nomes();
        // Reiniciar ends the program; the second Jogo reads the same prefs file, as when the app
        // is reopened.
        jogo.Reiniciar();
        Jogo outro = new Jogo(jogo.prefs);
        outro.Fazer("click ContinuarJogo", "wait 2");
        Assert.Equal(nomes, Nomes());
        // After the two-second wait, the balance must exceed the saved one by exactly 10.
        Assert.Equal(PlayerPrefs.GetInt(ControleDinheiro.PLAYER_PREF_DINHEIRO) + 10, ControleDinheiro.Instance().getTotalDinheiro());
        Assert.True(ControleFocos.Instance().numeroFocosAtivos > 0);
    }

    /// <summary>
    /// Flattens the lot names in row-major order so two builds of the city can be compared element
    /// by element.
    /// </summary>
    static string[] Nomes()
    {
        GameObject[,] casas = Mapa.Instance().mapaCasas;
        string[] nomes = new string[casas.Length];
        int i = 0;
        foreach (GameObject casa in casas) nomes[i++] = casa.name;
        return nomes;
    }

    [Fact]
    public void RecordesListamOsTemposDoMaiorParaOMenor()
    {
        Jogo jogo = Jogo.Salvo(() => PlayerPrefsX.SetIntArray(ControleRecordes.PLAYER_PREF_RECORDES, new[] { 60, 125, 7 }));
        string saida = jogo.Fazer("click Recordes", "wait 1");
        // The saved times 60, 125 and 7 must be listed as 125, 60, 7: 2 minutes and 5 seconds,
        // then 1 minute, then 7 seconds.
        Assert.Contains("1 - 2 minutos e 5 segundos", saida);
        Assert.Contains("2 - 1 minuto", saida);
        Assert.Contains("3 - 7 segundos", saida);
        jogo.Fazer("key Escape", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AjudaECreditosVoltamAoMenu()
    {
        Jogo jogo = new Jogo();
        Assert.Contains("== cena Ajuda ==", jogo.Fazer("click Ajuda", "wait 1"));
        Assert.Contains("== cena Menu ==", jogo.Fazer("click Voltar", "wait 0.1"));
        Assert.Contains("== cena Creditos ==", jogo.Fazer("click Creditos", "wait 1"));
        Assert.Contains("== cena Menu ==", jogo.Fazer("key Escape", "wait 0.1"));
    }

    [Fact]
    public void TelaDeCarregamentoMostraOProgresso()
    {
        Jogo jogo = new Jogo();
        Assert.Contains("Carregando... 0%", jogo.Fazer("click NovoJogo"));
        // 0.04 seconds after the click, the loading text reads 30%.
        Assert.Contains("Carregando... 30%", jogo.Fazer("wait 0.04"));
    }

    [Fact]
    public void TesteModalFechaComQualquerBotao()
    {
        Jogo jogo = new Jogo();
        Assert.Contains("Test Modal", jogo.Fazer("click TesteModal"));
        Assert.Contains("esconde ModalPanel/Painel", jogo.Fazer("click Botao2"));
        jogo.Fazer("click TesteModal");
        Assert.Contains("esconde ModalPanel/Painel", jogo.Fazer("click Botao1"));
    }

    [Fact]
    public void EscapeNoMenuSai()
    {
        Jogo jogo = new Jogo();
        jogo.Fazer("key Escape");
        Assert.True(jogo.host.Encerrado);
        // Escape in the menu closes the host and leaves the prefs file on disk.
        Assert.True(File.Exists(jogo.prefs));
    }
}
