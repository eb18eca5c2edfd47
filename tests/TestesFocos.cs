/*
 * Exercises breeding sites, mosquitoes, sick residents and vacant lots. Each test starts a fresh
 * game with Jogo.Novo, finds or prepares a target lot, then issues taps, clicks and waits through
 * Fazer. It checks the HUD text in the returned output and the state of the control singletons and
 * saved PlayerPrefs. Helpers find a house lot, set up a sick resident with its three symptoms
 * ticked, and force the money balance to a given value.
 */
using UnityEngine;
using Xunit;

public class TestesFocos
{
    /// <summary>
    /// These are the three symptom buttons the answer tests tick; ticking these and no other counts
    /// as a correct answer.
    /// </summary>
    static readonly string[] sintomas = { "Dores abdominais fortes e contínuas.", "Vômitos persistentes.", "Febre alta com início súbito (39° a 40°C)." };

    /// <summary>The first house (not the hospital) from the given row on.</summary>
    static Terreno Lote(int x, int y)
    {
        // Walks down column x from row y, wrapping to row 0 past the last row, until a lot with a
        // Casa component turns up. The column needs at least one Casa or the loop never returns.
        for (; ; y = (y + 1) % Mapa.Instance().mapaCasas.GetLength(1))
            if (Mapa.Instance().mapaCasas[x, y].GetComponent<Casa>() != null) return Mapa.Instance().mapaCasas[x, y].GetComponent<Terreno>();
    }

    /// <summary>A sick resident on a house, tapped, with the three symptoms ticked.</summary>
    static Terreno Sintomas(Jogo jogo)
    {
        // Starts from column 6, row 4, so every test using this helper gets the same lot.
        Terreno enfermo = Lote(6, 4);
        ControleEnfermos.Instance().addEnfermo(enfermo);
        jogo.Fazer("tap " + enfermo.name);
        foreach (string s in sintomas) jogo.Fazer("click " + s);
        return enfermo;
    }

    /// <summary>
    /// Adds the difference between the target and the current balance, so the balance ends at
    /// total; with 1000 held, Dinheiro(100) adds -900.
    /// </summary>
    static void Dinheiro(int total) { ControleDinheiro.Instance().aumentaDinheiro(total - ControleDinheiro.Instance().getTotalDinheiro()); }

    [Fact]
    public void FocoApareceEViraMosquitoNoFimDoTempo()
    {
        Jogo jogo = Jogo.Novo();
        // Waits just past two seconds, by which the first breeding site must be listed, shown, and
        // counted as 3% in the HUD.
        string saida = jogo.Fazer("wait 2.1");
        Terreno foco = ControleFocos.Instance().terrenosComFoco[0];
        Assert.Contains("mostra " + foco.marker.transform.parent.Path(), saida);
        Assert.Contains("HUD/FocosTexto: 3%", saida);
        // Twenty more seconds let the focus run out and a mosquito appear on the same lot.
        jogo.Fazer("wait 20");
        Assert.True(foco.marker.temMosquitoAtivo());
        Assert.Contains(foco, ControleMosquito.Instance().terrenosComMosquito);
    }

    [Fact]
    public void JardimLimpoContaEApagaOFoco()
    {
        Jogo jogo = Jogo.Novo();
        Terreno foco = jogo.Jardim();
        Assert.True(ControleJardim.Instance().isModoJardimAtivo);
        // While garden mode is on, the city lots are scaled to zero width.
        Assert.Equal(0, Lote(0, 0).transform.localScale.x);
        foreach (ObjetoJardim item in foco.jardim.objetos.GetComponentsInChildren<ObjetoJardim>())
            if (!item.correto) Assert.Contains(item.textoEducativo, jogo.Fazer("tap " + item.name));
        jogo.Fazer("click VoltarJardim", "wait 2");
        Assert.False(ControleJardim.Instance().isModoJardimAtivo);
        // Leaving a cleaned garden raises the saved clean-garden count to 1 and removes the focus.
        Assert.Equal(1, PlayerPrefs.GetInt(ControleJardim.PLAYER_PREF_JARDINS_LIMPOS));
        Assert.False(foco.marker.temFocoAtivo());
        Assert.Equal(0, ControleFocos.Instance().numeroFocosAtivos);
    }

    [Fact]
    public void JardimComProblemaPerguntaAntesDeSair()
    {
        Jogo jogo = Jogo.Novo();
        Terreno foco = jogo.Jardim();
        // Escape with uncleaned items raises a "Problemas!" prompt. Verificar keeps the player in
        // the garden, while VoltarJardim then Sair leaves without clearing the focus.
        Assert.Contains("Problemas!", jogo.Fazer("key Escape"));
        jogo.Fazer("click Verificar");
        Assert.True(ControleJardim.Instance().isModoJardimAtivo);
        jogo.Fazer("click VoltarJardim", "click Sair", "wait 2");
        Assert.False(ControleJardim.Instance().isModoJardimAtivo);
        Assert.True(foco.marker.temFocoAtivo());
        Assert.Equal(0, PlayerPrefs.GetInt(ControleJardim.PLAYER_PREF_JARDINS_LIMPOS));
    }

    [Fact]
    public void RespostasCertasMandamAmbulanciaQueTrataOEnfermo()
    {
        Jogo jogo = Jogo.Novo();
        Terreno enfermo = Sintomas(jogo);
        // A correct answer dispatches one of two ambulances and costs 100, taking the 1000 balance
        // to 900.
        Assert.Contains("AmbulanciasTexto: 1/2", jogo.Fazer("click Responder"));
        Assert.Equal(900, ControleDinheiro.Instance().getTotalDinheiro());
        // After twenty seconds the resident is treated and the marker icon goes back to the focus
        // sprite.
        jogo.Fazer("click Fechar", "wait 20");
        Assert.False(enfermo.marker.temEnfermoAtivo());
        Assert.Equal("iconFoco", enfermo.marker.imagemIcon.sprite.name);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SoAcertaQuemMarcaExatamenteAsRespostasCertas()
    {
        Jogo jogo = Jogo.Novo();
        Terreno enfermo = Sintomas(jogo);
        // Ticking one extra wrong symptom makes the answer wrong, so both ambulances stay
        // available.
        jogo.Fazer("click Muco no Nariz.", "click Responder");
        Assert.Contains("Errado!", jogo.Fazer("wait 2.1"));
        Assert.True(enfermo.marker.temEnfermoAtivo());
        Assert.Equal(2, ControleAmbulancia.Instance().slider.value);
    }

    [Fact]
    public void SemAmbulanciaLivreOuSemDinheiroNaoHaAtendimento()
    {
        Jogo jogo = Jogo.Novo();
        // Sends every ambulance of the hospital away first, so Responder finds none free.
        foreach (Ambulancia a in GameObject.FindObjectOfType<Hospital>().ambulancias) a.enviarAmbulancia(Lote(0, 0));
        Terreno enfermo = Sintomas(jogo);
        Assert.Contains("Problema!", jogo.Fazer("click Responder"));
        jogo.Fazer("click Fechar");
        // With only 100 left, tapping the sick lot again is refused for lack of funds.
        Dinheiro(100);
        Assert.Contains("Recursos Insuficientes", jogo.Fazer("tap " + enfermo.name));
    }

    [Fact]
    public void EnfermoEsquecidoViraTerrenoBaldio()
    {
        Jogo jogo = Jogo.Novo();
        Terreno enfermo = Lote(6, 4);
        ControleEnfermos.Instance().addEnfermo(enfermo);
        // A sick resident left unattended for just over forty seconds moves out, and the lot
        // becomes vacant and is saved.
        Assert.Contains("Morador se mudou!", jogo.Fazer("wait 40.1"));
        Assert.True(enfermo.baldio);
        Assert.Equal(1, ControleBaldio.Instance().quantidadeBaldios);
        Assert.Single(PlayerPrefsX.GetVector2Array(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS));
    }

    [Fact]
    public void HospitalNovoNoTerrenoBaldio()
    {
        Jogo jogo = Jogo.Novo();
        Terreno baldio = Lote(6, 4);
        baldio.transformarEmBaldio(true);
        jogo.Fazer("tap " + baldio.name, "click ConstruirHospital");
        // 749 is one short of the hospital price; with 750 the purchase succeeds and leaves 0.
        Dinheiro(749);
        Assert.Contains("Recursos Insuficientes", jogo.Fazer("click Comprar"));
        jogo.Fazer("click Fechar", "tap " + baldio.name, "click ConstruirHospital");
        Dinheiro(750);
        jogo.Fazer("click Comprar", "wait 0.1");
        Assert.NotNull(Mapa.Instance().mapaCasas[6, (int)baldio.posicaoMatriz.y].GetComponent<Hospital>());
        // The second hospital raises ambulance capacity to 4 and is saved.
        Assert.Equal(4, ControleAmbulancia.Instance().slider.maxValue);
        Assert.Equal(0, ControleDinheiro.Instance().getTotalDinheiro());
        Assert.Single(PlayerPrefsX.GetVector2Array(ControleHospital.PLAYER_PREF_POSICAO_HOSPITAIS));
        Assert.Empty(Engine.exceptions);
    }
}
