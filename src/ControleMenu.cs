/*
 * Drives the main menu. On start it hides 'continue' when no map seed is saved and 'records' when
 * the records array is empty. Starting a new game while a seed is saved first asks for
 * confirmation in a modal. Confirming clears the saved preferences, stores a fresh random seed and
 * loads Level1. The records, help and credits buttons load their scenes after a short delay
 * through the Wait coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class ControleMenu : MonoBehaviour {

    public Button botaoNovoJogo;
    public Button botaoContinuarJogo;
    public Button botaoRecordes;

    public Sprite modalIcon;
    public Sprite leftButtonIcon;
    public Sprite rightButtonIcon;

    private UnityAction leftAction;
    private UnityAction rightAction;

    void Start() {

        // A stored seed of 0, or no seed at all, means there is no saved game.
        if(PlayerPrefs.GetInt(Mapa.MAPA_SEED, 0) == 0) {
            botaoContinuarJogo.gameObject.SetActive(false);
        }

        if (PlayerPrefsX.GetIntArray(ControleRecordes.PLAYER_PREF_RECORDES).GetLength(0) == 0) {
            botaoRecordes.gameObject.SetActive(false);
        }

        leftAction = new UnityAction(cancelar);
        rightAction = new UnityAction(iniciaNovoJogo);
    }

    public void novoJogo() {
        if (PlayerPrefs.GetInt(Mapa.MAPA_SEED, 0) > 0) {
            ModalPanelDetails modalPanelDetails = new ModalPanelDetails();
            modalPanelDetails.title = "Novo Jogo";
            modalPanelDetails.question = "Iniciando um novo jogo você perde o jogo salvo na memória. Você tem certeza disso?";
            modalPanelDetails.iconImage = modalIcon;

            modalPanelDetails.button1Details = new EventButtonDetails();
            modalPanelDetails.button1Details.unityAction = leftAction;
            modalPanelDetails.button1Details.buttonBackground = leftButtonIcon;
            modalPanelDetails.button1Details.buttonTitle = "Cancelar";

            modalPanelDetails.button2Details = new EventButtonDetails();
            modalPanelDetails.button2Details.unityAction = rightAction;
            modalPanelDetails.button2Details.buttonBackground = rightButtonIcon;
            modalPanelDetails.button2Details.buttonTitle = "Confirmar";

            ModalPanel.Instance().NewChoice(modalPanelDetails);
        } else {
            iniciaNovoJogo();
        }
    }

    private void iniciaNovoJogo() {
        GameController.Instance().limparPlayerPrefs();
        // The integer Range excludes its maximum, so the seed lies between 1 and int.MaxValue - 1.
        // It is never 0, which the checks here treat as no save.
        PlayerPrefs.SetInt(Mapa.MAPA_SEED, Random.Range(1, int.MaxValue));
        ControleLoading.Instance().carregarScene("Level1");
    }

    public void continuarJogo() {
        ControleLoading.Instance().carregarScene("Level1");
    }

    public void recordes() {
        StartCoroutine(Wait(ControleLoading.Instance().carregarScene, "Recordes"));
    }

    public void ajuda() {
        StartCoroutine(Wait(ControleLoading.Instance().carregarScene, "Ajuda"));
    }

    public void creditos() {
        StartCoroutine(Wait(ControleLoading.Instance().carregarScene, "Creditos"));
    }

    public void cancelar() {
        ControlePause.Instance().continueGame();
    }



    /// <summary>
    /// Waits 0.3 seconds of scaled time, then calls the given loader with the scene name.
    /// </summary>
    public IEnumerator Wait(MyFunction method, string scene) {

        yield return new WaitForSeconds(0.3f);
        method(scene);
    }

    /// <summary>
    /// Matches the signature of carregarScene, so that method can be passed as a method group.
    /// </summary>
    public delegate void MyFunction(string scene);


}
