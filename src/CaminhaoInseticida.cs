/*
 * Drives an insecticide truck from where it spawns straight along its street column, fogging
 * around pontoSelecionado on the way. Awake picks the single destination and sets count to 1.
 * Update moves the truck until move bumps count to 2, then destroys the truck. While the truck is
 * within range of the selected point in y, soltarFumacinha plays and resizes the particle system,
 * and limpaMosquitos resets mosquito markers in the nearby houses.
 */
using UnityEngine;

public class CaminhaoInseticida : MonoBehaviour
{
    /// <summary>
    /// World position chosen for spraying; both the fog band and the cleared area are measured from
    /// it.
    /// </summary>
    public Vector3 pontoSelecionado;
    public ParticleSystem fumacinha;
    private Vector3 destino;
    private bool fumacaAtiva;
    private int count;
    private int velocidadeCaminhao = 40;
    private float toleranciaDestinoX = 0.5f;
    /// <summary>
    /// Half-height in world y of the band around pontoSelecionado where the fog is on.
    /// </summary>
    private float abrangenciaFumaca = 5.5f;
    private float taxaDeAumentoFumacinha = 30f;


    // Use this for initialization
    void Awake()
    {
        setarDestino();
    }

    // Update is called once per frame
    void Update()
    {
        if (count == 1)
        {
            move(destino);
        }
        else if (count == 2)
        {
            // The particle system is unparented before the truck is destroyed so that it survives,
            // and it is removed 3 seconds later.
            count = 0;
            fumacinha.transform.parent = null;
            Destroy(gameObject);

            Destroy(fumacinha.gameObject, 3f);
        }
    }
    void move(Vector3 destino)
    {
        Vector3 posicaoAtual = transform.position;

        //Conserta eixos para direcao correta. Acho que tem o tamanho do bloco embutido
        float destinoCorrigidoX = (destino.x - destino.y) * 5f;
        float destinoCorrigidoY = ((destino.x + destino.y) * 2.5f) - 1.5f;

        Vector3 novaPosicao = new Vector3();
        // Same grid-to-screen mapping and x-only arrival check as Ambulancia.move, at speed 40: 2
        // units per second on x and 1 on y.
        novaPosicao.x = Mathf.MoveTowards(posicaoAtual.x, destinoCorrigidoX, 0.05f * Time.deltaTime * velocidadeCaminhao);
        novaPosicao.y = Mathf.MoveTowards(posicaoAtual.y, destinoCorrigidoY, 0.025f * Time.deltaTime * velocidadeCaminhao);
        novaPosicao.z = novaPosicao.y - 0.4f;
        transform.position = novaPosicao;

        soltarFumacinha();

        float xComTolerancia = destinoCorrigidoX - toleranciaDestinoX;
        float xComToleranciaDestra = destinoCorrigidoX + toleranciaDestinoX;
        if (novaPosicao.x >= xComTolerancia && novaPosicao.x <= xComToleranciaDestra)
        {

            Vector3 posicaoFixa = new Vector3();
            posicaoFixa.x = destinoCorrigidoX;
            posicaoFixa.y = destinoCorrigidoY;
            transform.position = posicaoFixa;
            count++;
        }
    }
    void soltarFumacinha()
    {
        // Entering the band starts the fog and clears mosquitoes once. Inside the band, the start
        // size grows by 30 per second until the truck reaches the point's y and shrinks after it.
        // Leaving the band stops the fog and clears again.
        if (transform.position.y >= (pontoSelecionado.y - abrangenciaFumaca) &&
            (transform.position.y <= (pontoSelecionado.y + abrangenciaFumaca)))
        {
            if (fumacaAtiva)
            {
                if (transform.position.y <= pontoSelecionado.y)
                {
                    fumacinha.startSize = fumacinha.startSize + Time.deltaTime * taxaDeAumentoFumacinha;
                }
                else
                {
                    fumacinha.startSize = fumacinha.startSize - Time.deltaTime * taxaDeAumentoFumacinha;
                }

            }
            else
            {
                fumacinha.Play();
                fumacaAtiva = true;
                Debug.Log("START Fumacinha");
                limpaMosquitos();
            }
        }
        else
        {
            if (fumacaAtiva)
            {
                Debug.Log("STOP Fumacinha");
                fumacinha.Stop();
                fumacaAtiva = false;
                limpaMosquitos();
            }
        }
    }
    public void limpaMosquitos()
    {
        RuaCruzamento cruzamento = Mapa.Instance().obterCruzamentoPorPosition(pontoSelecionado);
        // Crossing indices are doubled to reach house indices, and a ±5 window is clamped to 0 and
        // to sizeX × 2 with an exclusive end. Example: crossing (1, 3) on a size 8 map gives i
        // from 0 to 6 and j from 1 to 10.
        int posX = (int)cruzamento.posicaoMatriz.x * 2;
        int posZ = (int)cruzamento.posicaoMatriz.y * 2;
        int espaco = 5;
        int sizeMapa = Mapa.Instance().sizeX * 2;
        int inicioI = posX - espaco < 0 ? 0 : posX - espaco;
        int fimI = posX + espaco > sizeMapa ? sizeMapa : posX + espaco;
        int inicioJ = posZ - espaco < 0 ? 0 : posZ - espaco;
        int fimJ = posZ + espaco > sizeMapa ? sizeMapa : posZ + espaco;

        for (int i = inicioI; i < fimI; i++)
        {
            for (int j = inicioJ; j < fimJ; j++)
            {
                GameObject casaEspecifica = Mapa.Instance().mapaCasas[i, j];
                Marker marker = casaEspecifica.GetComponent<Terreno>().marker;
                if (marker != null)
                {
                    if (marker.temMosquitoAtivo())
                    {
                        // Only markers showing mosquitoes are reset; focus and sick markers are
                        // left as they are.
                        marker.toIdleMarkerState();
                    }
                }
            }
        }
    }
    void setarDestino()
    {
        float posY = transform.position.y + 1.5f;
        float posX = transform.position.x;
        Vector3 posicaoNaMatriz = Mapa.obterPosicaoMatrizCruzamentos(new Vector3(posX, posY));
        // The target is the crossing column under the truck (the 1.5 added to y undoes the mapping
        // offset) at row sizeY.
        destino = new Vector3(posicaoNaMatriz.x, Mapa.Instance().sizeY);
        count++;

    }
}
