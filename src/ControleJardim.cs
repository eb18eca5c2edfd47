/*
 * Runs the garden focus mode. entrarModoJardim saves the camera's position and zoom and sets a
 * flag, and Update then moves the camera one step per frame toward the chosen garden until
 * moveCamera reports arrival; at that point every other building is shrunk to zero scale.
 * sairModoJardim checks the garden's objects. If all are correct it adds one to a cleaned-garden
 * count in PlayerPrefs and calls voltarCamera; otherwise it pauses and opens a modal with
 * 'Verificar' and 'Sair' choices. voltarCamera sets both flags so that Update moves the camera
 * back to the saved view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ControleJardim : MonoBehaviour {

    /// <summary>
    /// PlayerPrefs key for the running count of gardens left with all objects correct;
    /// sairModoJardim adds one per successful exit.
    /// </summary>
    public static string PLAYER_PREF_JARDINS_LIMPOS = "jardinsLimpos";

    /// <summary>
    /// focalizar means a camera move is in progress, and focalizado gives its direction: false
    /// moves toward the garden, true moves back to the saved view.
    /// </summary>
    bool focalizar = false;
    bool focalizado = false;

    public Button botaoVoltarModoJardim;

    /// <summary>
    /// Camera state saved in entrarModoJardim. moveCamera also uses the saved size as its zoom
    /// speed, so it must be set before any move.
    /// </summary>
    Vector3 posicaoOriginalCamera;
    float ortographicSizeOriginalCamera;

    /// <summary>
    /// Delegates built once in Awake and handed to the modal buttons in sairModoJardim.
    /// </summary>
    UnityAction continueAction;
    UnityAction voltarCameraAction;


    public Sprite iconeErroNoJardim;
    public Sprite buttonIconLeft;
    public Sprite buttonIconRight;

    public JardimTerreno jardim;

    private Camera cameraPrincipal;
    private static ControleJardim controleJardim;
    public bool isModoJardimAtivo = false;
    /// <summary>
    /// Cleared while the error modal is open, and set again by continueGame, voltarCamera and
    /// entrarModoJardim.
    /// </summary>
    public bool podeArrumarObjetos = true;

    /// <summary>
    /// Finds the scene instance on first use and caches it; logs an error and returns null when
    /// none exists.
    /// </summary>
    public static ControleJardim Instance() {
        if (!controleJardim) {
            controleJardim = FindObjectOfType(typeof(ControleJardim)) as ControleJardim;
            if (!controleJardim)
                Debug.LogError("There needs to be one active ControleJardim script on a GameObject in your scene");
        }
               
        return controleJardim;
    }

    // Use this for initialization
    void Awake() {
        continueAction = new UnityAction(continueGame);
        voltarCameraAction = new UnityAction(voltarCamera);
    }

    void Start() {
        cameraPrincipal = Camera.main;
    }

    void Update() {

        if (focalizar && !focalizado) {

            float zoom = jardim.ZOOM_MODO_JARDIM;
            float yCorrection = jardim.CORRECAO_Y_MODO_JARDIM;

            // A vacant plot uses a fixed zoom of 1.1 and no vertical offset instead of the
            // garden's own values.
            if(jardim.terrenoPrincipal.baldio) {
                zoom = 1.1f;
                yCorrection = 0f;
            }

            Vector3 posicaoTerreno = jardim.transform.position;
            Vector3 destino = new Vector3(posicaoTerreno.x, posicaoTerreno.y + yCorrection, posicaoTerreno.z);
            bool arrived = moveCamera(destino, zoom);

            // The other buildings are hidden only on arrival, so they stay visible while zooming
            // in.
            if (arrived) {
                focalizar = false;
                focalizado = true;
                escondeDemaisPredios();
            }
        } else {
            // Return trip; both flags are cleared on arrival, which makes Update idle.
            if (focalizar && focalizado) {
                bool arrived = moveCamera(posicaoOriginalCamera, ortographicSizeOriginalCamera);
                if (arrived) {
                    focalizar = false;
                    focalizado = false;
                }
            }
        }
    }

    /// <summary>
    /// Moves the camera one frame's step toward the target: x at 40 units per second, y at 20, and
    /// size at twice the saved original size per second, with z fixed at -100. The zoom slider is
    /// synced to the new size each frame. Returns true only when size, x and y all equal their
    /// targets exactly; MoveTowards does reach them because it stops on the target instead of
    /// overshooting.
    /// </summary>
    public bool moveCamera(Vector3 destino, float ortographicSize) {

        Vector3 novaPosicao;

        novaPosicao = new Vector3();         
        novaPosicao.x = Mathf.MoveTowards(cameraPrincipal.transform.position.x, destino.x, 40 * Time.deltaTime);
        novaPosicao.y = Mathf.MoveTowards(cameraPrincipal.transform.position.y, destino.y, 20 * Time.deltaTime);
        novaPosicao.z = -100;

        cameraPrincipal.transform.position = novaPosicao;
        cameraPrincipal.orthographicSize = Mathf.MoveTowards(cameraPrincipal.orthographicSize, ortographicSize, (ortographicSizeOriginalCamera * 2) * Time.deltaTime);
        ControleNavBar.Instance().zoomSlider.GetComponent<Slider>().value = cameraPrincipal.orthographicSize;

        if (cameraPrincipal.orthographicSize == ortographicSize) {
            if (cameraPrincipal.transform.position.x == destino.x) {
                if (cameraPrincipal.transform.position.y == destino.y) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Marks the mode active, freezes the marker animation and scales every other child of the
    /// map's building container to zero, which hides them without disabling them.
    /// </summary>
    public void escondeDemaisPredios() {
        isModoJardimAtivo = true;
        jardim.terrenoPrincipal.marker.GetComponent<Animator>().speed = 0;
        foreach (Transform t in Mapa.Instance().predios.gameObject.transform) {
            if (t.transform != this.jardim.transform) {
                t.transform.localScale = new Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Reverses escondeDemaisPredios by restoring scale 1 and marker animation speed 1.
    /// </summary>
    public void mostrarDemaisPredios() {
        jardim.terrenoPrincipal.marker.GetComponent<Animator>().speed = 1;
        foreach (Transform t in Mapa.Instance().predios.gameObject.transform) {
            if (t.transform != this.jardim.transform) {
                t.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        isModoJardimAtivo = false;
    }

    /// <summary>
    /// Saves the current camera view as the return target before the zoom-in starts.
    /// </summary>
    public void entrarModoJardim(JardimTerreno jardim) {
        this.jardim = jardim;
        posicaoOriginalCamera = Camera.main.transform.position;
        ortographicSizeOriginalCamera = Camera.main.orthographicSize;

        focalizado = false;
        focalizar = true;
        ControleInterface.Instance().ativarModoJardim();
        podeArrumarObjetos = true;
    }

    public void sairModoJardim() {
        // On success the cleaned-garden count grows by one, starting from 0 when the key is
        // absent. The cast to Casa requires the garden's main plot to be one.
        if (jardim.objetosEstaoCorretos()) {
            PlayerPrefs.SetInt(PLAYER_PREF_JARDINS_LIMPOS, PlayerPrefs.GetInt(PLAYER_PREF_JARDINS_LIMPOS, 0) + 1);
            voltarCamera();
            jardim.terrenoPrincipal.marker.toIdleMarkerState();
            ((Casa)jardim.terrenoPrincipal).resetColor();
        } else {
            // Blocks arranging objects and pauses the game while the modal waits; either button
            // resumes it through continueGame.
            podeArrumarObjetos = false;
            ModalPanelDetails modalPanelDetails = new ModalPanelDetails();
            modalPanelDetails.title = "Problemas!";
            modalPanelDetails.question = "Ainda há problemas neste jardim. O foco continua.";
            modalPanelDetails.iconImage = iconeErroNoJardim;

            modalPanelDetails.button1Details = new EventButtonDetails();
            modalPanelDetails.button1Details.unityAction = continueAction;
            modalPanelDetails.button1Details.buttonBackground = buttonIconLeft;
            modalPanelDetails.button1Details.buttonTitle = "Verificar";


            modalPanelDetails.button2Details = new EventButtonDetails();
            modalPanelDetails.button2Details.unityAction = voltarCameraAction;
            modalPanelDetails.button2Details.buttonBackground = buttonIconRight;
            modalPanelDetails.button2Details.buttonTitle = "Sair";

            ModalPanel.Instance().NewChoice(modalPanelDetails);

            ControlePause.Instance().pauseGame();
        }

    }

    /// <summary>
    /// Setting both flags makes Update run the zoom-out branch. The other buildings reappear at
    /// once, not after arrival.
    /// </summary>
    public void voltarCamera() {
        podeArrumarObjetos = true;
        focalizado = true;
        focalizar = true;
        mostrarDemaisPredios();
        ControleInterface.Instance().sairModoJardim();
        continueGame();
    }

    public void continueGame() {
        podeArrumarObjetos = true;
        ControlePause.Instance().continueGame();
    }


}
