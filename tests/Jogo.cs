using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as the program does, with PlayerPrefs in a fresh file.</summary>
public class Jogo
{
    public readonly Host host;
    public readonly string prefs;
    public string saida = "";

    /// <summary>A new start of the program; salvar first writes the PlayerPrefs in memory.</summary>
    public Jogo(string prefs = null, bool salvar = false)
    {
        if (salvar) PlayerPrefs.Save();
        this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        host = new Host(this.prefs);
    }

    public string Fazer(params string[] comandos)
    {
        string texto = "";
        foreach (string c in comandos) texto += host.Executar(c);
        saida += texto;
        return texto;
    }

    /// <summary>A new game with the tutorial walked through.</summary>
    public static Jogo Novo()
    {
        Jogo jogo = new Jogo();
        jogo.Fazer("click NovoJogo", "wait 1", "click Próxima", "click Próxima", "click Próxima", "click Começar", "wait 0.5");
        return jogo;
    }

    /// <summary>Waits for the first breeding site and taps its lot, which opens its garden.</summary>
    public Terreno Jardim()
    {
        Fazer("wait 2.1");
        Terreno foco = ControleFocos.Instance().terrenosComFoco[0];
        Fazer("tap " + foco.name, "wait 2");
        return foco;
    }

    public void Reiniciar() { Fazer("quit"); }

    /// <summary>A start of the program with a saved game that escrever puts in PlayerPrefs.</summary>
    public static Jogo Salvo(Action escrever)
    {
        Jogo jogo = new Jogo();
        escrever();
        return new Jogo(jogo.prefs, salvar: true);
    }
}
