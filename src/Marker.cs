/*
 * UI marker over a lot that shows its current threat and hands its behaviour to one of five state
 * objects built in Awake. Each public transition calls the current state's method first; that
 * method decides whether the change happens and swaps currentState. The transition then sets the
 * Animator's situacaoFillAmount parameter and speed, and clicks and fimTempo are forwarded to the
 * state the same way. Going idle also removes the lot from the focus, mosquito and sick registries
 * and starts the fade that deactivates the marker.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Marker : MonoBehaviour
{
    public Sprite iconFoco;
    public Sprite iconAmbulancia;
    public Sprite iconMosquito;
    public Sprite iconEnfermo;
    public Sprite buttonIconLeft;

    public Image imagemIcon;
    public UnityEngine.Events.UnityAction mostraSintomasAction;

    public IMarkerState currentState;
    public IdleMarkerState idleMarkerState;
    public FocoMarkerState focoMarkerState;
    public MosquitoMarkerState mosquitoMarkerState;
    public EnfermoMarkerState enfermoMarkerState;
    public AguardandoAmbulanciaMarkerState aguardandoAmbulanciaMarkerState;

    private Animator animator;
    public Terreno terreno;

    public static int MAX_ENFERMOS_PARA_TRANSFORMAR_EM_BALDIO = 2;
    
    /// <summary>
    /// currentState must be set before toIdleMarkerState, since that call dispatches through it.
    /// The idle state's handler then hides the new marker.
    /// </summary>
    private void Awake()
    {
        idleMarkerState = new IdleMarkerState(this);
        focoMarkerState = new FocoMarkerState(this);
        mosquitoMarkerState = new MosquitoMarkerState(this);
        enfermoMarkerState = new EnfermoMarkerState(this);
        aguardandoAmbulanciaMarkerState = new AguardandoAmbulanciaMarkerState(this);
        
        animator = gameObject.GetComponent<Animator>();
        
        this.currentState = idleMarkerState;
        toIdleMarkerState();

        // The lookup starts at the parent, so the Terreno sits on the marker's parent or an
        // ancestor of it.
        terreno = transform.parent.GetComponentInParent<Terreno>();
    }

    void Start()
    {
    }

    public void clicouMarker()
    {
        // Clicks are ignored while ControleAlvo is active.
        if (ControleAlvo.Instance().ativo)
        {
            return;
        }

        currentState.clicou();
    }

    // identifica que a contagem do icon em fillAmount acabou e resolveu o que fazer...
    public void fimTempo()
    {
        currentState.fimTempo();
    }

    public void toIdleMarkerState()
    {
        animator.SetInteger("situacaoFillAmount", 0);
        currentState.toIdleMarkerState();
        ControleFocos.Instance().removeFoco(terreno);
        ControleMosquito.Instance().removeMosquito(terreno);
        ControleEnfermos.Instance().removeEnfermo(terreno);
        animator.speed = 1;
    }

    public void toMosquitoMarkerState()
    {
        currentState.toMosquitoMarkerState();
        animator.SetInteger("situacaoFillAmount", 1);
        animator.speed = 1;
    }

    public void toFocoMarkerState(float playbackTime = 0)
    {
        currentState.toFocoMarkerState();
        // Tints the house red only when the current state took the change.
        if (temFocoAtivo())
        {
            terreno.casa.GetComponent<SpriteRenderer>().color = Color.red;
        }
        animator.SetInteger("situacaoFillAmount", 1);
        animator.speed = 1;
    }

    public void toEnfermoMarkerState()
    {
        currentState.toEnfermoMarkerState();
        animator.SetInteger("situacaoFillAmount", 1);
        // The sick and ambulance-waiting states run the animation at half speed.
        animator.speed = 0.5f;
    }
    
    public void toAguardandoAmbulanciaMarkerState()
    {
        // Unlike the other transitions, this one leaves situacaoFillAmount unchanged.
        currentState.toAguardandoAmbulanciaMarkerState();
        animator.speed = 0.5f;
    }

    public bool temFocoAtivo()
    {
        // States are matched by exact runtime class name, so a subclass of a state does not match.
        return currentState.GetType().Name.CompareTo("FocoMarkerState") == 0;
    }

    public bool temMosquitoAtivo()
    {
        return currentState.GetType().Name.CompareTo("MosquitoMarkerState") == 0;
    }

    public bool temEnfermoAtivo()
    {
        return currentState.GetType().Name.CompareTo("EnfermoMarkerState") == 0;
    }

    public void inativarMarkerState()
    {
        // Both the parent and the marker are deactivated; the state transitions re-activate both
        // when the marker is needed again.
        transform.parent.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void esconderMarkerInSeconds()
    {
        StartCoroutine(esconderMarker());
    }

    private IEnumerator esconderMarker()
    {
        // Disables clicks and sets every Image under the parent, inactive ones included, to alpha
        // 0 at once. After 0.3 s it restores alpha 1 and interactivity, then deactivates the
        // marker, leaving it hidden but at full opacity for its next showing.
        gameObject.GetComponent<Button>().interactable = false;

        Image[] imagens = transform.parent.gameObject.GetComponentsInChildren<Image>(true);

        foreach (Image img in imagens)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
        }

        yield return new WaitForSeconds(0.3f);
        gameObject.GetComponent<Button>().interactable = true;
        
        foreach (Image img in imagens)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }

        inativarMarkerState();
    }
}
