/*
 * Covers a running match: money and time growth, pause, city growth, game over, rain, epidemics,
 * exit prompts, camera controls and preferences. Continuar writes a save with seed 99 and the
 * tutorial marked done. It also sets the block count, time played, clean-garden count and vacant
 * lots, then continues that save and waits one second, so each test starts from a known city.
 */
using UnityEngine;
using Xunit;

public class TestesPartida
{
    /// <summary>
    /// quadras sets the blocks per side, tempo the seconds already played, jardins the clean
    /// gardens, and baldios the vacant lot indices.
    /// </summary>
    static Jogo Continuar(int quadras, float tempo, int jardins, params Vector2[] baldios)
    {
        Jogo jogo = Jogo.Salvo(() =>
        {
            PlayerPrefs.SetInt(Mapa.MAPA_SEED, 99);
            PlayerPrefs.SetInt(Mapa.QTDE_QUADRAS, quadras);
            PlayerPrefs.SetInt(ControleTutorial.PLAYER_PREFS_TUTORIAL, 1);
            PlayerPrefs.SetFloat(ControleTempo.PLAYER_PREF_TEMPO_JOGADO, tempo);
            PlayerPrefs.SetInt(ControleJardim.PLAYER_PREF_JARDINS_LIMPOS, jardins);
            PlayerPrefsX.SetVector2Array(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS, baldios);
        });
        jogo.Fazer("click ContinuarJogo", "wait 1");
        return jogo;
    }

    [Fact]
    public void DinheiroETempoCrescemMenosNaPausa()
    {
        Jogo jogo = Jogo.Novo();
        // A new game shows 1000 and, after five seconds, 1010, with five seconds of play saved.
        Assert.Contains("HUD/DinheiroTexto: 1010", jogo.Fazer("wait 5"));
        Assert.Equal(5, PlayerPrefs.GetFloat(ControleTempo.PLAYER_PREF_TEMPO_JOGADO));
        string pausa = jogo.Fazer("click Pause");
        Assert.Contains("Jogo parado!", pausa);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, ten seconds of waiting must print no money update.
        Assert.DoesNotContain("DinheiroTexto", jogo.Fazer("wait 10"));
        jogo.Fazer("click Botao1");
        Assert.Equal(1, Time.timeScale);
        // The test money button adds 1000, taking 1010 to 2010.
        Assert.Contains("Modo Teste!", jogo.Fazer("click Dinheiro"));
        Assert.Equal(2010, ControleDinheiro.Instance().getTotalDinheiro());
    }

    [Fact]
    public void SemDinheiroNoModoJardim()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Jardim();
        // Money updates also stop while a garden is open.
        Assert.DoesNotContain("DinheiroTexto", jogo.Fazer("wait 6"));
    }

    [Fact]
    public void CidadeCresceComTempoEJardinsLimpos()
    {
        // 90 seconds played plus 5 clean gardens trigger growth within five seconds; with 4
        // gardens, as the next test shows, the city does not grow.
        Jogo jogo = Continuar(4, 90, 5);
        Assert.Contains("Sua cidade cresceu!", jogo.Fazer("wait 5"));
        int dinheiro = ControleDinheiro.Instance().getTotalDinheiro();
        jogo.Fazer("click Continuar", "wait 1");
        // Growing a 4-block city gives 6 blocks per side and phase 6. The balance also rises by 23
        // across the continue click and the one-second wait.
        Assert.Equal(6, Mapa.Instance().sizeX);
        Assert.Equal(6, ControleFase.Instance().faseAtual);
        Assert.Equal(dinheiro + 23, ControleDinheiro.Instance().getTotalDinheiro());
    }

    [Fact]
    public void CidadeNaoCresceSemJardinsLimpos()
    {
        Jogo jogo = Continuar(4, 90, 4);
        Assert.DoesNotContain("Sua cidade cresceu!", jogo.Fazer("wait 5"));
    }

    [Fact]
    public void MuitosBaldiosAcabamOJogoEGuardamORecorde()
    {
        // Four vacant lots in a 4 by 4 city end the game, while three do not. The saved record is
        // 130: the 125 seconds loaded plus the 5 waited.
        Jogo jogo = Continuar(4, 125, 0, new Vector2(0, 0), new Vector2(2, 0), new Vector2(4, 0), new Vector2(6, 0));
        string fim = jogo.Fazer("wait 5");
        Assert.Contains("Fim do Jogo!", fim);
        Assert.Contains("Muitas pessoas se mudaram", fim);
        Assert.Equal(new[] { 130 }, PlayerPrefsX.GetIntArray(ControleRecordes.PLAYER_PREF_RECORDES));
        // Game over clears the saved seed.
        Assert.Equal(0, PlayerPrefs.GetInt(Mapa.MAPA_SEED));
        jogo.Fazer("click Continuar", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TresBaldiosEmDezesseisQuadrasNaoPerdem()
    {
        Jogo jogo = Continuar(4, 0, 0, new Vector2(0, 0), new Vector2(2, 0), new Vector2(4, 0));
        Assert.DoesNotContain("Fim do Jogo!", jogo.Fazer("wait 5"));
    }

    [Fact]
    public void FocosAlemDasQuadrasAcabamOJogo()
    {
        Jogo jogo = Continuar(4, 0, 0, new Vector2(0, 0), new Vector2(2, 0), new Vector2(4, 0), new Vector2(6, 0));
        // 17 active foci, one more than the 16 blocks, end the game with the infestation message
        // and save one record.
        ControleFocos.Instance().numeroFocosAtivos = 17;
        Assert.Contains("Sua cidade ficou infestada de mosquitos!", jogo.Fazer("wait 5"));
        Assert.Single(PlayerPrefsX.GetIntArray(ControleRecordes.PLAYER_PREF_RECORDES));
    }

    [Fact]
    public void ChuvaDicaESons()
    {
        Jogo jogo = Continuar(6, 0, 0);
        // The help panel appears by 4.5 seconds. Rain and its sound start within the following six
        // seconds, and the panel hides five seconds after that.
        Assert.Contains("mostra HelpPanel/Painel", jogo.Fazer("wait 4.5"));
        string saida = jogo.Fazer("wait 6");
        Assert.Contains("Começou a chover!", saida);
        Assert.Contains("mostra ControleChuva/Chuva", saida);
        Assert.Contains("som: somChuva", saida);
        Assert.True(ControleChuva.Instance().chuvaAtiva);
        Assert.Contains("esconde HelpPanel/Painel", jogo.Fazer("wait 5"));
        Assert.Matches("som: som(Cachorro|Carro|Crianca)", jogo.saida);
        // In a 6-block city, six epidemic attempts must all leave it inactive. The next test uses
        // 8 blocks and expects an epidemic to start within six attempts.
        for (int i = 0; i < 6; i++) ControleEpidemia.Instance().ativarEpidemia();
        Assert.False(ControleEpidemia.Instance().epidemiaAtiva);
    }

    [Fact]
    public void EpidemiaSoNaCidadeMaiorQue6()
    {
        Jogo jogo = Continuar(8, 0, 0);
        for (int i = 0; i < 6 && !ControleEpidemia.Instance().epidemiaAtiva; i++) ControleEpidemia.Instance().ativarEpidemia();
        Assert.Contains("Epidemia de dengue!", jogo.Fazer("wait 0.1"));
    }

    [Fact]
    public void SairDoJogoPerguntaESalva()
    {
        Jogo jogo = Jogo.Novo();
        Assert.Contains("Sair do Jogo", jogo.Fazer("click SairJogo"));
        // Não closes the exit prompt and resumes time.
        jogo.Fazer("click Não");
        Assert.Equal(1, Time.timeScale);
        ControleDinheiro.Instance().aumentaDinheiro(5);
        jogo.Fazer("click SairJogo", "click Sim", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Sim saves before returning to the menu: 1000 plus the 5 added.
        Assert.Equal(1005, PlayerPrefs.GetInt(ControleDinheiro.PLAYER_PREF_DINHEIRO));
    }

    [Fact]
    public void EscapeSaiDoJardimAntesDeSairDaFase()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Jardim();
        // The first Escape applies to the garden, and Sair returns to the city, still in Level1.
        // Only the second Escape reaches the menu, and it saves one focus.
        jogo.Fazer("key Escape", "click Sair", "wait 2");
        Assert.Equal("Level1", Application.loadedLevelName);
        jogo.Fazer("key Escape", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Single(PlayerPrefsX.GetVector3Array(ControleFocos.PLAYER_PREF_POSICAO_FOCOS));
    }

    [Fact]
    public void CameraSetasArrastoRodaEPinca()
    {
        Jogo jogo = Jogo.Novo();
        Transform camera = Camera.main.transform;
        jogo.Fazer("click Preferencias", "click NavBar", "click Fechar");
        Assert.Equal(1, PlayerPrefs.GetInt(ControleNavBar.NAVBAR_ON_OFF));
        // With NavBar saved as on, the first Direita puts the camera at x 2, and three more put it
        // at 5.
        jogo.Fazer("click Direita");
        Assert.Equal(2, camera.position.x, 3);
        jogo.Fazer("click Direita", "click Direita", "click Direita");
        Assert.Equal(5, camera.position.x, 3);
        jogo.Fazer("drag 400 240 500 240");
        // Dragging right moves the camera back toward lower x.
        Assert.True(camera.position.x < 5);
        jogo.Fazer("scroll 1");
        // Scroll 1 sets the orthographic size to 9; the pinch then brings it to 5, and the zoom
        // slider follows.
        Assert.Equal(9, Camera.main.orthographicSize);
        jogo.Fazer("pinch 100 400");
        Assert.Equal(5, Camera.main.orthographicSize, 3);
        Assert.Equal(5, ControleNavBar.Instance().zoomSlider.GetComponent<UnityEngine.UI.Slider>().value, 3);
    }

    [Fact]
    public void PreferenciasPausamESalvam()
    {
        Jogo jogo = Jogo.Novo();
        jogo.Fazer("click Preferencias");
        // Opening preferences pauses time. Fechar resumes it and saves the volume as 40 and the
        // forest switch as 0.
        Assert.Equal(0, Time.timeScale);
        string saida = jogo.Fazer("slide Volume 40", "click NavBar", "click Floresta");
        Assert.Contains("mostra HUD/NaviSystem", saida);
        Assert.Contains("esconde ControleArvore/Floresta", saida);
        Assert.Equal(40, AudioListener.volume);
        jogo.Fazer("click Fechar");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(40, PlayerPrefs.GetFloat(ControlePreferences.PLAYER_PREF_VOLUME_SOM));
        Assert.Equal(0, PlayerPrefs.GetInt(ControlePreferences.PLAYER_PREF_ARVORE_FLORESTA));
        // Escape then ContinuarJogo reloads the city, which must keep the forest hidden and the
        // navigation bar shown.
        jogo.Fazer("key Escape", "click ContinuarJogo", "wait 1");
        Assert.False(GameObject.FindObjectOfType<ControlePreferences>().florestaObject.activeSelf);
        Assert.True(ControleNavBar.Instance().navSystem.activeSelf);
    }
}
