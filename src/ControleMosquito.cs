/*
 * Keeps the list of plots that currently hold a mosquito, together with a numeric counter. When
 * the application quits or salvar is called, it writes the plots' grid positions to PlayerPrefs as
 * a Vector3 array.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControleMosquito : MonoBehaviour {

    public static string PLAYER_PREF_POSICAO_MOSQUITO = "mosquito";

    public float numeroMosquitosAtivos;
    public List<Terreno> terrenosComMosquito = new List<Terreno>();

    private static ControleMosquito controleMosquito;

    public static ControleMosquito Instance() {
        if (!controleMosquito) {
            controleMosquito = FindObjectOfType(typeof(ControleMosquito)) as ControleMosquito;
            if (!controleMosquito)
                Debug.LogError("There needs to be one active ControleMosquito script on a GameObject in your scene");
        }
        return controleMosquito;
    }

    public void removeMosquito(Terreno terreno) {
        // The counter drops only if the plot was in the list, so removing an absent plot changes
        // nothing.
        if (terrenosComMosquito.Remove(terreno)) numeroMosquitosAtivos--;
    }

    public void addMosquito(Terreno terreno) {
        // Duplicates are not checked; adding the same plot twice counts it twice.
        terrenosComMosquito.Add(terreno);
        numeroMosquitosAtivos++;
    }

    void OnApplicationQuit() {
        salvar();
    }

    public void salvar() {
        Vector3[] pontos = new Vector3[terrenosComMosquito.Count];
        for (int i = 0; i < terrenosComMosquito.Count; i++) {
            Terreno terreno = terrenosComMosquito[i];
            Vector2 posicaoMatriz = terreno.posicaoMatriz;
            // Grid coordinates are stored in x and y, with z fixed at 0.
            pontos[i] = new Vector3(posicaoMatriz.x, posicaoMatriz.y, 0);
        }
        PlayerPrefsX.SetVector3Array(PLAYER_PREF_POSICAO_MOSQUITO, pontos);
    }

}
