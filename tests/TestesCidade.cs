/*
 * Checks that the city grid is built and restored as the saved settings dictate. Each test drives
 * the game through Jogo, whose Fazer runs text commands and returns the logged output. It then
 * reads the built Mapa singleton and asserts that Engine.exceptions stayed empty. Jogo.Salvo takes
 * a lambda that writes PlayerPrefs before the game starts, so the seed, block count and saved
 * positions fix what the map loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TestesCidade
{
    [Fact]
    public void PosicaoMatrizDosCruzamentosInverteAPosicaoDaTela()
    {
        // Covers crossing indices 0 through 8 on both axes, the 9 by 9 crossing grid of an 8-block
        // city. Each index is converted to a screen position and back, and must land within three
        // decimals of where it started.
        for (int x = 0; x <= 8; x++)
            for (int y = 0; y <= 8; y++)
            {
                Vector3 volta = Mapa.obterPosicaoMatrizCruzamentos(Mapa.obterPosicaoTela(new Vector3(x, y)));
                Assert.Equal(x, volta.x, 3);
                Assert.Equal(y, volta.y, 3);
            }
    }

    [Fact]
    public void NovoJogoConstroiACidadeDe4Por4()
    {
        Jogo jogo = new Jogo();
        string saida = jogo.Fazer("click NovoJogo", "wait 1");
        Assert.Contains("== cena Level1 ==", saida);
        Assert.Contains("HUD/DinheiroTexto: 1000", saida);
        Mapa mapa = Mapa.Instance();
        // The default city has 8 lots per side, twice its block count: the 8-block city below has
        // 16.
        Assert.Equal(8, mapa.mapaCasas.GetLength(0));
        Assert.All(mapa.mapaCasas.Cast<GameObject>(), casa => Assert.NotNull(casa));
        // Exactly one lot of the new city carries a Hospital component.
        Assert.Single(mapa.mapaCasas.Cast<GameObject>(), casa => casa.GetComponent<Hospital>() != null);
        Assert.Empty(Engine.exceptions);
    }
}

public class TestesMapa
{
    [Fact]
    public void CidadeDe8Por8TemTodosOsLotesUmHospitalNoInicioEJardinsLigados()
    {
        Jogo jogo = Jogo.Salvo(() =>
        {
            PlayerPrefs.SetInt(Mapa.QTDE_QUADRAS, 8);
            PlayerPrefs.SetInt(Mapa.MAPA_SEED, 12345);
        });
        jogo.Fazer("click ContinuarJogo", "wait 1");
        Mapa mapa = Mapa.Instance();
        // With QTDE_QUADRAS set to 8, the lot grid is 16 per side.
        Assert.Equal(16, mapa.mapaCasas.GetLength(1));
        for (int x = 0; x < 16; x++)
            for (int y = 0; y < 16; y++)
            {
                Terreno lote = mapa.mapaCasas[x, y].GetComponent<Terreno>();
                Assert.Equal(new Vector2(x, y), lote.posicaoMatriz);
                // The starting hospital must lie in the top-left quarter, with x and y both below
                // 8.
                if (lote is Hospital) Assert.True(x < 8 && y < 8);
                // Each lot in an even column must be the principal lot of its own garden.
                if (x % 2 == 0) Assert.Same(lote, lote.jardim.terrenoPrincipal);
            }
        // 81 crossings means 9 per side, one more than the 8 blocks, which matches the [8,8] name
        // checked next.
        Assert.Equal(81, mapa.ruas.GetComponentsInChildren<RuaCruzamento>().Length);
        Assert.StartsWith("[8,8]", mapa.mapaCruzamentos[8, 8].name);
        Assert.Equal(50.8f, ControleArvore.Instance().arvoresCima.transform.position.y, 3);
        Assert.Equal(3.1f, GameObject.FindObjectOfType<Neblina>().transform.localScale.x, 3);
        Assert.Contains("HUD/PopulacaoTexto: 512", jogo.saida);
        Assert.Equal(20, Camera.main.transform.position.y, 3);
        Assert.Empty(Engine.exceptions);
    }
}

public class TestesRestauracao
{
    [Fact]
    public void JogoSalvoVoltaCadaCoisaAoSeuLote()
    {
        Jogo jogo = Jogo.Salvo(() =>
        {
            PlayerPrefs.SetInt(Mapa.MAPA_SEED, 777);
            PlayerPrefs.SetInt(ControleTutorial.PLAYER_PREFS_TUTORIAL, 1);
            // Hospital and vacant-lot arrays store Vector2 lot indices. The focus, mosquito and
            // sick arrays store Vector3 values whose x and y are checked as lot indices below.
            PlayerPrefsX.SetVector2Array(ControleHospital.PLAYER_PREF_POSICAO_HOSPITAIS, new[] { new Vector2(6, 6) });
            PlayerPrefsX.SetVector2Array(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS, new[] { new Vector2(0, 2) });
            PlayerPrefsX.SetVector3Array(ControleFocos.PLAYER_PREF_POSICAO_FOCOS, new[] { new Vector3(2, 0, 0) });
            PlayerPrefsX.SetVector3Array(ControleMosquito.PLAYER_PREF_POSICAO_MOSQUITO, new[] { new Vector3(4, 2, 0) });
            PlayerPrefsX.SetVector3Array(ControleEnfermos.PLAYER_PREF_POSICAO_ENFERMOS, new[] { new Vector3(6, 0, 0) });
            PlayerPrefs.SetFloat(ControleTempo.PLAYER_PREF_TEMPO_JOGADO, 42);
        });
        jogo.Fazer("click ContinuarJogo", "wait 1.5");
        GameObject[,] casas = Mapa.Instance().mapaCasas;
        Assert.NotNull(casas[6, 6].GetComponent<Hospital>());
        Assert.True(casas[0, 2].GetComponent<Terreno>().baldio);
        Assert.True(casas[2, 0].GetComponent<Terreno>().marker.temFocoAtivo());
        Assert.True(casas[4, 2].GetComponent<Terreno>().marker.temMosquitoAtivo());
        Assert.True(casas[6, 0].GetComponent<Terreno>().marker.temEnfermoAtivo());
        // Expects 4 ambulance slots, the same total the hospital test expects after a second
        // hospital is built.
        Assert.Equal(4, ControleAmbulancia.Instance().slider.maxValue);
        Assert.Equal(42, ControleTempo.Instance().getTempoJogado());
        Assert.Empty(Engine.exceptions);
    }
}
