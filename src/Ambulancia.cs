/*
 * Drives one ambulance along a three-leg route on the isometric street grid, serves the
 * destination plot, then drives a route of the same kind back to its hospital. enviarAmbulancia
 * fills destino1 to destino3 and sets count to 1. Update then calls move for the current leg each
 * frame, and move advances count when the ambulance reaches that leg's point. When count reaches
 * 4, the outbound trip triggers the plot's care and a delayed return, while the return trip hides
 * the ambulance and hands it back to hospitalOrigem. Dispatches and arrivals also adjust the
 * shared free-ambulance counter in ControleAmbulancia.
 */
using System.Collections;
using UnityEngine;

public class Ambulancia : MonoBehaviour
{
    /// <summary>
    /// Plot being served; it is set only by enviarAmbulancia and is used when the outbound trip
    /// ends.
    /// </summary>
    private Terreno terrenoDestino;
    [SerializeField]
    private int count;
    [SerializeField]
    public Vector3 destino1;
    [SerializeField]
    public Vector3 destino2;
    [SerializeField]
    public Vector3 destino3;
    [SerializeField]
    public Hospital hospitalOrigem;
    [SerializeField]
    private bool retornando;
    [SerializeField]
    private bool naRua;
    public Sprite ambulanciaSubindoDireita;
    public Sprite ambulanciaSubindoEsquerda;
    public Sprite ambulanciaDescendoEsquerda;
    public Sprite ambulanciaDescendoDireita;
    [SerializeField]
    private bool disponivel = true;
    /// <summary>
    /// Multiplies both axis speeds in move: 50 gives 2.5 world units per second on x and 1.25 on y.
    /// </summary>
    private int velocidadeAmbulancia = 50;
    private float toleranciaDestinoX = 0.5f;

    void Update()
    {
        if (count == 1)
        {
            move(destino1);
        }
        else if (count == 2)
        {
            move(destino2);
        }
        else if (count == 3)
        {
            move(destino3);
        }
        else if (count == 4)
        {
            // Reset first so the arrival branch runs once and not on every frame.
            count = 0;
            if (!retornando)
            {
                terrenoDestino.realizarAtendimentoAmbulancia();
                StartCoroutine(enviarPraHospital());

            }
            else
            {
                gameObject.SetActive(false);
                disponivel = true;
                ControleAmbulancia.Instance().removeAmbulanciaEmUso();
                hospitalOrigem.devolveAmbulancia();
                retornando = false;
                naRua = false;
            }
        }
    }


    public IEnumerator enviarPraHospital()
    {
        // Marked free and counted back as available before the wait, so another dispatch can claim
        // it during those 10 seconds; that dispatch sets disponivel to false, and the check below
        // then skips the return.
        disponivel = true;
        retornando = true;
        ControleAmbulancia.Instance().removeAmbulanciaEmUso();
        yield return new WaitForSeconds(10);
        if (disponivel)
        {
            enviarAmbulancia(hospitalOrigem);
            // Set after enviarAmbulancia, which clears it, so that arrival at the hospital takes
            // the return branch in Update.
            retornando = true;
        }
    }

    private void move(Vector3 destino)
    {
        Vector3 posicaoAtual = transform.position;

        //Conserta eixos para direcao correta. Acho que tem o tamanho do bloco embutido
        float destinoCorrigidoX = (destino.x - destino.y) * 5f;
        // Grid-to-screen mapping: destination (2, 1) gives x = (2 − 1) × 5 = 5 and y = 3 × 2.5 −
        // 1.5 = 6.
        float destinoCorrigidoY = ((destino.x + destino.y) * 2.5f) - 1.5f;

        Vector3 novaPosicao = new Vector3();
        novaPosicao.x = Mathf.MoveTowards(posicaoAtual.x, destinoCorrigidoX, 0.05f * Time.deltaTime * velocidadeAmbulancia);
        novaPosicao.y = Mathf.MoveTowards(posicaoAtual.y, destinoCorrigidoY, 0.025f * Time.deltaTime * velocidadeAmbulancia);
        // z follows y with a 0.25 offset.
        novaPosicao.z = novaPosicao.y - 0.25f;
        transform.position = novaPosicao;

        float xComTolerancia = destinoCorrigidoX - toleranciaDestinoX;
        float xComToleranciaDestra = destinoCorrigidoX + toleranciaDestinoX;
        // Arrival is judged on x alone, within ±0.5, so a leg whose target differs only in y
        // counts as reached at once.
        if (novaPosicao.x >= xComTolerancia && novaPosicao.x <= xComToleranciaDestra)
        {
            // Snaps onto the exact point; z of this vector stays 0 until the next move call sets
            // it.
            Vector3 posicaoFixa = new Vector3();
            posicaoFixa.x = destinoCorrigidoX;
            posicaoFixa.y = destinoCorrigidoY;
            transform.position = posicaoFixa;
            count++;
            arrumaSpriteDirecao();
        }
    }

    public void enviarAmbulancia(Terreno terreno)
    {
        terrenoDestino = terreno;
        // The route first runs along the current column to the corner's row (destino1), then to
        // the nearest corner, then to the crossing in front of the house.
        destino2 = terreno.esquinaMaisProxima;

        //Obtem posicao do cruzamento desta casa especifica e seta como destino3;
        destino3 = Mapa.obterPosicaoMatrizCruzamentos(new Vector3(terreno.frenteCasa.x, terreno.frenteCasa.y + 1.5f));

        // Adding 1.5 undoes the −1.5 offset of the screen mapping before converting back to a grid
        // crossing.
        float posY = transform.position.y + 1.5f;
        float posX = transform.position.x;
        Vector3 posicaoNaMatriz = Mapa.obterPosicaoMatrizCruzamentos(new Vector3(posX, posY));
        destino1 = new Vector3(posicaoNaMatriz.x, destino2.y);
        count = 1;
        disponivel = false;
        retornando = false;
        if (!naRua)
        {
            hospitalOrigem.hideAmbulancia();
            naRua = true;
        }
        ControleAmbulancia.Instance().addAmbulanciaEmUso();
        ControleAmbulancia.Instance().tocarSomAmbulancia();
        gameObject.SetActive(true);
        arrumaSpriteDirecao();
    }
    /// <summary>
    /// Picks one of four diagonal sprites from the signs of the screen-space gap to the current
    /// leg's target; if either gap is exactly zero, no branch matches and the sprite is kept.
    /// </summary>
    public void arrumaSpriteDirecao()
    {
        //Conserta eixos para direcao correta. Acho que tem o tamanho do bloco embutido
        Vector2 destinoN = new Vector2();
        if (count == 1)
        {
            destinoN = destino1;
        }
        else if (count == 2)
        {
            destinoN = destino2;
        }
        else if (count == 3)
        {
            destinoN = destino3;
        }
        else if (count > 3)
        {
            return;
        }
        float destinoCorrigidoX = (destinoN.x - destinoN.y) * 5f;
        float destinoCorrigidoY = ((destinoN.x + destinoN.y) * 2.5f) - 1.5f;
        if (transform.position.x < destinoCorrigidoX && transform.position.y < destinoCorrigidoY)
        {
            GetComponent<SpriteRenderer>().sprite = ambulanciaSubindoDireita;
        }
        else if (transform.position.x > destinoCorrigidoX && transform.position.y < destinoCorrigidoY)
        {
            GetComponent<SpriteRenderer>().sprite = ambulanciaSubindoEsquerda;
        }
        else if (transform.position.x < destinoCorrigidoX && transform.position.y > destinoCorrigidoY)
        {
            GetComponent<SpriteRenderer>().sprite = ambulanciaDescendoDireita;
        }
        else if (transform.position.x > destinoCorrigidoX && transform.position.y > destinoCorrigidoY)
        {
            GetComponent<SpriteRenderer>().sprite = ambulanciaDescendoEsquerda;
        }
    }

    public bool isDisponivel()
    {
        return disponivel;
    }

}
