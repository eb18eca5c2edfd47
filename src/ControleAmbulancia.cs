/*
 * Keeps the ambulance count shown on a slider, where value is the number of free ambulances and
 * maxValue the total. It also turns a dispatch request into either a charge or an error dialog.
 * Ambulancia calls addAmbulanciaEmUso and removeAmbulanciaEmUso as trips start and end, and both
 * refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ControleAmbulancia : MonoBehaviour
{
    public Ambulancia ambulancia;
    public Slider slider;
    public Text sliderText;
    public Sprite ambulanciaIcon;
    public Sprite buttonIconLeft;
    public AudioClip somAmbulancia;
    private UnityEngine.Events.UnityAction continueAction;

    private static ControleAmbulancia controleAmbulancia;
    /// <summary>
    /// Cached lookup of the scene's ControleAmbulancia; logs an error and returns null if none
    /// exists.
    /// </summary>
    public static ControleAmbulancia Instance()
    {
        if (!controleAmbulancia)
        {
            controleAmbulancia = FindObjectOfType(typeof(ControleAmbulancia)) as ControleAmbulancia;
            if (!controleAmbulancia)
            {
                Debug.LogError("There needs to be one active ControleAmbulancia script on a GameObject in your scene");
            }
        }
        return controleAmbulancia;
    }
    private void Awake()
    {
        continueAction = new UnityEngine.Events.UnityAction(continueGame);

    }
    private void Start()
    {
        atualizarTexto();
    }
    /// <summary>
    /// ControleHospital picks and sends an ambulance. ControleEnfermos' price is deducted only when
    /// that succeeds; otherwise a one-button dialog is shown and false is returned.
    /// </summary>
    public bool enviarAmbulancia(Terreno terreno)
    {
        if (ControleHospital.Instance().pedirAmbulancia(terreno))
        {
            ControleDinheiro.Instance().aumentaDinheiro(-ControleEnfermos.Instance().preco);
            return true;
        }
        else
        {
            ModalPanelDetails details = new ModalPanelDetails();

            details.title = "Problema!";
            details.question = "Não há ambulância disponível!\nTente novamente mais tarde.";
            details.iconImage = ambulanciaIcon;

            details.button1Details = new EventButtonDetails();
            details.button1Details.unityAction = continueAction;
            details.button1Details.buttonBackground = buttonIconLeft;
            details.button1Details.buttonTitle = "Fechar";

            ModalPanel.Instance().NewChoice(details);
            return false;
        }
    }
    public void addAmbulancia()
    {
        // A new ambulance raises both the total and the free count, so 2/3 becomes 3/4.
        slider.maxValue = slider.maxValue + 1;
        slider.value = slider.value + 1;
        atualizarTexto();
    }
    public void addAmbulanciaEmUso()
    {
        // A trip in progress lowers the free count, so 3/3 becomes 2/3.
        slider.value = slider.value - 1;
        atualizarTexto();
    }
    public void removeAmbulanciaEmUso()
    {
        slider.value = slider.value + 1;
        atualizarTexto();
    }
    void atualizarTexto()
    {
        // The label reads free/total.
        sliderText.text = "" + slider.value + "/" + slider.maxValue;
    }

    private void continueGame()
    {
        ControlePause.Instance().continueGame();
    }

    public void tocarSomAmbulancia()
    {
        // Plays the siren through this object's AudioSource without cutting off other sounds.
        gameObject.GetComponent<AudioSource>().PlayOneShot(somAmbulancia);
    }



}
