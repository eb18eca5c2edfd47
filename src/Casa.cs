/*
 * A house plot that blinks to show its marker's state and reacts to clicks, either by forwarding
 * them to the marker or, on a vacant plot, by toggling a build menu. From that menu,
 * createHospital opens a purchase dialog. Its buy button asks ControleHospital to build a hospital
 * on this plot, and its exit button resumes the game. The sprite tint is recomputed every frame
 * from ControleJardim's garden mode and the marker's flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Casa : Terreno
{
    public int quantidadeFocosNesteTerreno;
    public int quantidadeEnfermosNesteTerreno;
    private UnityEngine.Events.UnityAction okAction;
    private UnityEngine.Events.UnityAction continueAction;

    public Canvas canvasSelect;

    public GameObject menu;
    public GameObject painelInfo;
    public Button botao1;
    public Button botao2;
    public Button botao3;

    public bool selecionado = false;

    private int speedPisca = 3;
    private static Casa casaSelecionada;
    private SpriteRenderer spriteRenderer;
    // Use this for initialization
    void Start()
    {
        // Caches the renderer of the inherited casa object; Update and resetColor rely on it.
        spriteRenderer = casa.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (marker)
        {
            // Garden mode makes the house fully transparent; otherwise the first active state
            // wins, in the order focus, mosquito, sick.
            if (ControleJardim.Instance().isModoJardimAtivo)
            {
                spriteRenderer.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
            }
            else if (marker.temFocoAtivo())
            {
                // PingPong(time × 3, 1) goes from 0 to 1 and back every two thirds of a second,
                // fading between white and the state colour.
                spriteRenderer.color = Color.Lerp(Color.white, Color.green, Mathf.PingPong(Time.time * speedPisca, 1));
            }
            else if (marker.temMosquitoAtivo())
            {
                spriteRenderer.color = Color.Lerp(Color.white, Color.blue, Mathf.PingPong(Time.time * speedPisca, 1));
            }
            else if (marker.temEnfermoAtivo())
            {
                spriteRenderer.color = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.time * speedPisca, 1));
            }
            else
            {
                spriteRenderer.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1);
            }
        }


    }

    private void Awake()
    {
        // Delegates are built once and reused by every dialog this house opens.
        okAction = new UnityEngine.Events.UnityAction(criaNovoHospital);
        continueAction = new UnityEngine.Events.UnityAction(continueGame);
    }

    public override void AoClicar()
    {
        // Clicks that land on UI are ignored.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (marker && (marker.temFocoAtivo() || marker.temMosquitoAtivo() || marker.temEnfermoAtivo()))
            {
                marker.clicouMarker();
            }
            else if (menu != null && baldio)
            {
                // The menu is offered only on a vacant plot with no active marker state, and each
                // click toggles it.
                canvas.gameObject.SetActive(true);
                menu.SetActive(!menu.activeSelf);
            }
        }

    }

    public void sairMenu()
    {
        if (menu != null && baldio)
        {
            menu.SetActive(false);
        }
    }

    private void criaNovoHospital()
    {
        ControleHospital.Instance().createHospital(this, false);
    }

    public void createHospital()
    {
        // Closes the build menu before the dialog appears.
        sairMenu();
        // The dialog shows ControleHospital's price and icon; Comprar runs criaNovoHospital and
        // Sair resumes the game.
        ModalPanelDetailsCampanha panel = new ModalPanelDetailsCampanha();
        panel.title = "Construir Hospital";
        panel.question = "Construir novo hospital não é o meio mais eficaz. " +
            "Prefira sempre a prevenção.\n\n" +
            "RAIO DE AÇÃO: Toda cidade.\n" +
            "TEMPO ATIVO: 0 min.\n" +
            "TEMPO PARA USAR NOVAMENTE:\n 0 min";
        panel.preco = ControleHospital.Instance().preco.ToString();
        panel.iconImage = ControleHospital.Instance().hospitalIcon;

        panel.button1Details = new EventButtonDetailsCampanha();
        panel.button1Details.unityAction = okAction;
        panel.button1Details.buttonBackground = ControleHospital.Instance().buttonIconLeft;
        panel.button1Details.buttonTitle = "Comprar";

        panel.button2Details = new EventButtonDetailsCampanha();
        panel.button2Details.unityAction = continueAction;
        panel.button2Details.buttonBackground = ControleHospital.Instance().buttonIconRight;
        panel.button2Details.buttonTitle = "Sair";

        ModalPanelCampanha.Instance().NewChoice(panel);
    }

    private void continueGame()
    {
        ControlePause.Instance().continueGame();
    }

    public void resetColor()
    {
        spriteRenderer.color = Color.white;
    }

}
