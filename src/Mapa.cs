/*
 * Builds the isometric city when the scene loads. Unity's random generator is seeded from a saved
 * seed so the shuffled building pools and the hospital choice repeat. Lots are laid out on a
 * 2·sizeX square grid, followed by the (sizeX+1)² street crossings. Saved hospitals and vacant
 * lots are then restored from PlayerPrefs at once, and foci, mosquitoes and sick residents after a
 * half-second delay. The finished objects are static-batched and the generator is reseeded from
 * the clock. The static helpers convert between crossing-grid and screen coordinates, with
 * crossing (i,j) at x = 5(i-j), y = 2.5(i+j).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mapa : MonoBehaviour
{
    public int sizeX;
    public int sizeY;

    public static int TAMANHO_MAXIMO_CIDADE = 8; //8 quadras (qtde 8x8 = 64 casas)
    public static int QTDE_INICIAL_QUADRAS = 4; //Corresponde a 4 quadras X 4 quadras no inicio da fase

    /// <summary>
    /// PlayerPrefs key for the city side length in blocks; Awake falls back to QTDE_INICIAL_QUADRAS
    /// when it is missing.
    /// </summary>
    public static string QTDE_QUADRAS = "qtdeQuadras";

    /// <summary>
    /// The hospital check in Awake runs only while this is above zero, and each hospital placed
    /// decrements it.
    /// </summary>
    public int quantidadeHospital;
    /// <summary>
    /// Paired with the next list: quantidadeFase1Tamanho31[i] copies of prediosFase1Tamanho31[i] go
    /// into the phase-1 pool, so the count list must be at least as long. The phase-2 and phase-3
    /// pairs work the same way.
    /// </summary>
    public List<GameObject> prediosFase1Tamanho31;
    public List<int> quantidadeFase1Tamanho31;

    public List<GameObject> prediosFase2Tamanho40;
    public List<int> quantidadeFase2Tamanho40;

    public List<GameObject> prediosFase3Tamanho56;
    public List<int> quantidadeFase3Tamanho56;

    /// <summary>
    /// Queue of building prefabs, two per block in row-major block order. Awake takes from its
    /// front as even-x lots are built.
    /// </summary>
    private List<GameObject> listPredios;

    public List<GameObject> listaGeral = new List<GameObject>();

    public static string MAPA_SEED = "mapaSeed";

    private int prediosAInserir;
    /// <summary>
    /// Lots indexed [x,y] on a 2·sizeX square. Odd-x entries hold the garden tile of the lot at x-1
    /// and stay null when that lot has no jardimPrefab.
    /// </summary>
    public GameObject[,] mapaCasas;
    /// <summary>
    /// Street crossings indexed [i,j], one more per side than there are blocks.
    /// </summary>
    public GameObject[,] mapaCruzamentos;
    public GameObject cruzamento;

    public Projector projetorNeblina;
    
    public GameObject predios;
    public GameObject ruas;
    
    private static Mapa mapa;
    
    /// <summary>
    /// Lazy singleton: the first call searches the scene and caches the result. If none is found,
    /// an error is logged and null is returned.
    /// </summary>
    public static Mapa Instance()
    {
        if (!mapa)
        {
            mapa = FindObjectOfType(typeof(Mapa)) as Mapa;
            if (!mapa)
            {
                Debug.LogError("There needs to be one active Mapa script on a GameObject in your scene.");
            }
        }

        return mapa;
    }
    
    void OnLevelWasLoaded()
    {
        // 2.5·sizeY is the screen y of the centre crossing (s/2, s/2) of a square map, so the
        // camera is centred on the city.
        Camera.main.transform.position = new Vector3(0, Instance().sizeY * 2.5f, Camera.main.transform.position.z);
    }

    /// <summary>
    /// Expands each phase's prefab list by its counts and shuffles each pool with the seeded
    /// generator. It then deals two buildings per block: phase 1 covers blocks inside the first
    /// 4×4, phase 2 those inside 6×6, and phase 3 the rest up to 8×8. For a full 8×8 city that
    /// takes 31 from phase 1 (15 blocks × 2 + 1), 40 from phase 2 (20 × 2) and 56 from phase 3 (28
    /// × 2). A pool with too few entries throws ArgumentOutOfRangeException.
    /// </summary>
    private void popularListPredios()
    {
        listPredios = new List<GameObject>();

        MyList<GameObject> fase_1_Predios_Tamanho_31 = new MyList<GameObject>();
        MyList<GameObject> fase_2_Predios_Tamanho_40 = new MyList<GameObject>();
        MyList<GameObject> fase_3_Predios_Tamanho_56 = new MyList<GameObject>();
        
        for (int i = 0; i < prediosFase1Tamanho31.Count; i++)
        {
            for (int j = 0; j < quantidadeFase1Tamanho31[i]; j++)
            {
                fase_1_Predios_Tamanho_31.Add(prediosFase1Tamanho31[i]);
            }
        }
        
        for (int i = 0; i < prediosFase2Tamanho40.Count; i++)
        {
            for (int j = 0; j < quantidadeFase2Tamanho40[i]; j++)
            {
                fase_2_Predios_Tamanho_40.Add(prediosFase2Tamanho40[i]);
            }
        }
        
        for (int i = 0; i < prediosFase3Tamanho56.Count; i++)
        {
            for (int j = 0; j < quantidadeFase3Tamanho56[i]; j++)
            {
                fase_3_Predios_Tamanho_56.Add(prediosFase3Tamanho56[i]);
            }
        }
        
        fase_1_Predios_Tamanho_31.Shuffle();
        fase_2_Predios_Tamanho_40.Shuffle();
        fase_3_Predios_Tamanho_56.Shuffle();
        
        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeX; j++)
            {
                if ((i < QTDE_INICIAL_QUADRAS) && (j < QTDE_INICIAL_QUADRAS))
                {
                    listPredios.Add(fase_1_Predios_Tamanho_31[0]);
                    fase_1_Predios_Tamanho_31.RemoveAt(0);
                    // Block (3,3) gets one phase-1 building instead of two, which brings the 4×4
                    // total to 31 rather than 32.
                    if (i != 3 || j != 3)
                    {
                        listPredios.Add(fase_1_Predios_Tamanho_31[0]);
                        fase_1_Predios_Tamanho_31.RemoveAt(0);
                    }
                }
                else if ((i < 6) && (j < 6))
                {
                    listPredios.Add(fase_2_Predios_Tamanho_40[0]);
                    fase_2_Predios_Tamanho_40.RemoveAt(0);
                    listPredios.Add(fase_2_Predios_Tamanho_40[0]);
                    fase_2_Predios_Tamanho_40.RemoveAt(0);
                }
                else if ((i < TAMANHO_MAXIMO_CIDADE) && (j < TAMANHO_MAXIMO_CIDADE))
                {
                    listPredios.Add(fase_3_Predios_Tamanho_56[0]);
                    fase_3_Predios_Tamanho_56.RemoveAt(0);
                    listPredios.Add(fase_3_Predios_Tamanho_56[0]);
                    fase_3_Predios_Tamanho_56.RemoveAt(0);
                }
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Every Random call below depends on this seed, so the shuffle and the hospital pick
        // repeat for the same stored seed. When no seed is stored, a fresh random one is used.
        int mapaSeed = PlayerPrefs.GetInt(MAPA_SEED, Random.Range(1, int.MaxValue));
        Random.seed = mapaSeed;

        //Deve buscar do playerPrefs
        sizeX = PlayerPrefs.GetInt(QTDE_QUADRAS, QTDE_INICIAL_QUADRAS);
        sizeY = sizeX;

        Camera.main.transform.position = new Vector3(0, 2.5f * Instance().sizeX, -100);

        popularListPredios();
        
        // The fog projector is centred on the map, and its orthographic half-height grows by 5
        // units per block, e.g. 20 for a 4-block city.
        projetorNeblina.transform.position = new Vector3(0, sizeX * 2.5f, -10);
        projetorNeblina.orthographicSize = sizeX * 5;

        //colocar hospital
        int sizeMatrixPredios = TAMANHO_MAXIMO_CIDADE * 2;
        List<int> lista_possibilidade_hospital = new List<int>();
        for (int i = 0; i < QTDE_INICIAL_QUADRAS; i++)
        {
            lista_possibilidade_hospital.Add(i * sizeMatrixPredios + 0);
            lista_possibilidade_hospital.Add(i * sizeMatrixPredios + 1);
            lista_possibilidade_hospital.Add(i * sizeMatrixPredios + 2);
            lista_possibilidade_hospital.Add(i * sizeMatrixPredios + 3);
        }

        // The 16 candidates are i·16 + k for i, k in 0..3. Matching count / 2 against one of them
        // selects the even lot x = 2i, y = 2k. Example: candidate 35 = 2·16 + 3 matches lot (4,6),
        // whose count is 4·16 + 6 = 70 and 70 / 2 = 35.
        var posicaoHospital = lista_possibilidade_hospital[Random.Range(0, QTDE_INICIAL_QUADRAS * QTDE_INICIAL_QUADRAS)];

        mapaCasas = new GameObject[sizeX * 2, sizeY * 2];
        mapaCruzamentos = new GameObject[sizeX + 1, sizeY + 1];
        // count is the row-major index x·16 + y over the full 16×16 grid. It is incremented before
        // the size check so it stays aligned with the hospital candidates.
        int count = -1;
        
        //casas
        for (int x = 0; x < sizeMatrixPredios; x++)
        {
            for (int y = 0; y < sizeMatrixPredios; y++)
            {
                count++;
                
                // Lots beyond the current city size are skipped but still counted.
                if (x >= sizeX * 2 || y >= sizeY * 2)
                {
                    continue;
                }
                Vector3 location = new Vector3();
                bool esquinaParaPintar = false;
                bool frenteCasaParaRemoverRualEPintar = false;
                bool imparParqueParaPintar = false;
                bool parParaPintar = false;

                // The parity of the lot sets its flags. Even x with even y is parParaPintar, even
                // x with odd y is esquinaParaPintar, odd x with even y is
                // frenteCasaParaRemoverRualEPintar, and odd x with odd y is imparParqueParaPintar.
                // Both odd-x kinds become the garden of the lot at x-1.
                if (x == y)
                {
                    location.x = 0;
                    // x / 2 is integer division; e.g. lot (3,3) gets y = 3 + 3 + 1 = 7.
                    location.y = x + y + x / 2;
                    if (y % 2 == 1)
                    {
                        imparParqueParaPintar = true;
                    }
                    else
                    {

                        parParaPintar = true;
                    }
                }
                else
                {
                    if (x > y)
                    {
                        if ((x - y) % 2 == 1)
                        {
                            if (y % 2 == 1)
                            {
                                // Example: lot (2,1) has x - y = 1 and odd y, so x = 2 + 0 + 1 =
                                // 3, and it is a corner lot.
                                location.x = (x - y) * 2 + (x - y) / 2 + 1;
                                esquinaParaPintar = true;
                            }
                            else
                            {
                                location.x = (x - y) * 2 + (x - y) / 2;
                                frenteCasaParaRemoverRualEPintar = true;
                            }
                        }
                        else
                        {
                            location.x = (x - y) * 2 + (x - y) / 2;
                        }
                    }
                    else
                    {
                        // Here y > x, so y - x is used to keep the remainder non-negative.
                        if ((y - x) % 2 == 1)
                        {
                            if (x % 2 == 1)
                            {
                                location.x = (x - y) * 2 - ((y - x) / 2 + 1);
                                frenteCasaParaRemoverRualEPintar = true;
                            }
                            else
                            {
                                location.x = (x - y) * 2 - (y - x) / 2;
                                esquinaParaPintar = true;
                            }
                        }
                        else
                        {
                            location.x = (x - y) * 2 + (x - y) / 2;
                        }
                    }

                    // Abs is needed because C#'s % keeps the sign of the dividend, so a negative
                    // odd difference gives -1.
                    if (System.Math.Abs((x - y) % 2) == 1)
                    {
                        // (x + y) / 2 is integer division before the float divide, so lot (2,1)
                        // gets y = 3 + 1 / 2f = 3.5.
                        location.y = x + y + (x + y) / 2 / 2f;
                    }
                    else
                    {
                        if (y % 2 == 1)
                        {
                            // Each full pair in x and in y adds 0.5: lot (3,1) gets y = 4 + 0.5 +
                            // 0 = 4.5.
                            location.y = x + y + x / 2 / 2f + y / 2 / 2f;
                            imparParqueParaPintar = true;
                        }
                        else
                        {
                            location.y = x + y + x / 2 / 2f + y / 2 / 2f;
                            parParaPintar = true;
                        }
                    }
                }

                GameObject prefabToInstanciate = null;

                // The queue head is the default prefab; it is removed further down only once an
                // even-x lot has actually used it.
                if (listPredios.Count > 0)
                {
                    prefabToInstanciate = listPredios[0];
                }

                // Odd-x lots take the jardimPrefab of the lot at x-1, which is built earlier
                // because the outer loop runs over x. Without a garden prefab the tile is skipped
                // and its mapaCasas entry stays null.
                if (frenteCasaParaRemoverRualEPintar || imparParqueParaPintar)
                {
                    var terrenoComJardim = mapaCasas[x - 1, y].GetComponent<Terreno>();
                    if (terrenoComJardim != null && terrenoComJardim.jardimPrefab != null)
                    {
                        prefabToInstanciate = terrenoComJardim.jardimPrefab;
                    }
                    else
                    {
                        continue;
                    }
                }

                if (parParaPintar && quantidadeHospital > 0)
                {
                    // Only a parParaPintar lot with even count can match, so at most one lot is
                    // turned into the hospital.
                    if (count / 2 == posicaoHospital)
                    {
                        //trocar o predio pelo hospital!
                        prefabToInstanciate = ControleHospital.Instance().hospitalPrefab;
                        quantidadeHospital--;
                    }
                }

                var casa = (GameObject) Instantiate(prefabToInstanciate, location, Quaternion.identity);
                casa.name = "[" + x + "," + y + "]" + prefabToInstanciate.name;
                casa.transform.SetParent(predios.transform);

                Vector3 casaPosition = casa.transform.position;
                // Depth is set from screen y minus 0.25. Garden tiles add the 0.25 back further
                // down, and Start later sets z to y again for each Terreno below this object.
                casaPosition.z = casa.transform.position.y - 0.25f;
                casa.transform.position = casaPosition;
                
                mapaCasas[x, y] = casa;
                
                var terreno = casa.GetComponent<Terreno>();
                terreno.posicaoMatriz = new Vector2(x, y);
                
                // listaGeral collects the objects handed to static batching at the end of Awake.
                if (terreno.casa != null)
                {
                    listaGeral.Add(terreno.casa.gameObject);
                }

                if (esquinaParaPintar)
                {
                    if (terreno != null)
                    {
                        if (y < sizeX * 2 - 1)
                        {
                            terreno.RemoveRuasCima();
                        }

                        if (x > 0)
                        {
                            terreno.RemoveRuasFrente();
                        }

                        terreno.RemoveRuasBaixo();

                        // Corner lots point at crossing (x/2, y/2 + 1); e.g. lot (2,3) gives
                        // (1,2).
                        terreno.esquinaMaisProxima = new Vector2(x / 2, y / 2 + 1);
                        terreno.frenteCasa = new Vector2(casa.transform.position.x - 1.5f, casa.transform.position.y - 0.75f);

                        // The queue advances only when this lot used its head, so the head is not
                        // consumed when another prefab was instantiated here.
                        if (prefabToInstanciate == listPredios[0])
                        {
                            listPredios.RemoveAt(0);
                        }
                    }
                }
                else if (parParaPintar)
                {
                    if (terreno != null)
                    {
                        // Building lots point at crossing (x/2, y/2); e.g. lot (4,2) gives (2,1).
                        terreno.esquinaMaisProxima = new Vector2(x / 2, y / 2);
                        terreno.frenteCasa = new Vector2(casa.transform.position.x - 1.5f, casa.transform.position.y - 0.75f);

                        terreno.RemoveRuasCima();
                        if (x > 0)
                        {
                            terreno.RemoveRuasFrente();
                        }

                        if (terreno.GetType() == typeof(Casa))
                        {
                        }
                        else if (terreno.GetType() == typeof(Hospital))
                        {
                            var hospital = (Hospital) terreno;
                            hospital.atrasHospital = new Vector2(casa.transform.position.x + 3.5f, casa.transform.position.y + 1.75f);

                            // Hospitals are registered with ControleHospital as they are built.
                            ControleHospital.Instance().adicionarHospital(casa);
                        }

                        if (prefabToInstanciate == listPredios[0])
                        {
                            listPredios.RemoveAt(0);
                        }
                    }
                }
                else if (frenteCasaParaRemoverRualEPintar)
                {
                    terreno.RemoveRuasCima();

                    // Adding back 0.25 makes the garden's z equal to its y, placing it behind the
                    // building at x-1, whose z is y - 0.25.
                    Vector3 posicaoParque = casa.transform.position;
                    posicaoParque.z = casa.transform.position.z + 0.25f;
                    casa.transform.position = posicaoParque;

                    // Links the garden to the building lot at x-1. That lot's jardim is set here,
                    // and the garden's terrenoPrincipal points back to it.
                    var terrenoComJardim = mapaCasas[x - 1, y].GetComponent<Terreno>();
                    terrenoComJardim.jardim = casa.GetComponent<JardimTerreno>();
                    terrenoComJardim.jardim.terrenoPrincipal = terrenoComJardim; //arrumando o terreno principal pra poder brincar com os objetos no direito grrr
                    terrenoComJardim.jardim.arrumarTodosObjetos(); //forçando a ativação do childs do editor pra poder brincar de novo
                }
                else if (imparParqueParaPintar)
                {
                    if (y < sizeX * 2 - 1)
                    {
                        terreno.RemoveRuasCima();
                    }

                    terreno.RemoveRuasBaixo();

                    Vector3 posicaoParque = casa.transform.position;
                    posicaoParque.z = casa.transform.position.z + 0.25f;
                    casa.transform.position = posicaoParque;

                    var terrenoComJardim = mapaCasas[x - 1, y].GetComponent<Terreno>();
                    terrenoComJardim.jardim = casa.GetComponent<JardimTerreno>();
                    terrenoComJardim.jardim.terrenoPrincipal = terrenoComJardim; //arrumando o terreno principal pra poder brincar com os objetos no direito grrr
                    terrenoComJardim.jardim.arrumarTodosObjetos(); //forçando a ativação do childs do editor pra poder brincar de novo
                }

                terreno.arrumaPaiParent();
            }
        }

        //cruzamentos
        for (int i = 0; i <= sizeX; i++)
        {
            for (int j = 0; j <= sizeY; j++)
            {
                Vector3 location = new Vector3();
                if (i == j)
                {
                    location.x = 0;
                }
                else if (i > j)
                {
                    location.x = (i - j) * 5;
                }
                else
                {
                    location.x = (i - j) * 5;
                }

                if (i == j)
                {
                    location.y = (i * 5) - 1.5f;
                }
                else if (i > j)
                {
                    location.y = ((i + j) * 2.5f) - 1.5f;
                }
                else if (j > i)
                {
                    location.y = ((i + j) * 2.5f) - 1.5f;
                }

                var cruzamentoTemp = (GameObject) Instantiate(cruzamento, location, Quaternion.identity);
                cruzamentoTemp.name = "[" + i + "," + j + "]" + cruzamento.name;
                cruzamentoTemp.transform.SetParent(ruas.transform);
                mapaCruzamentos[i, j] = cruzamentoTemp;

                var rua = cruzamentoTemp.GetComponent<RuaCruzamento>();
                rua.posicaoMatriz = new Vector2(i, j);
                listaGeral.Add(cruzamentoTemp);
            }
        }
        
        // Restoration must follow both grids, since it indexes mapaCasas and changes lots built
        // above.
        restaurarInformacoesJogo();

        // The tree controller and two levels of its children are added for batching.
        listaGeral.Add(ControleArvore.Instance().gameObject);
        foreach (Transform child in ControleArvore.Instance().transform)
        {
            listaGeral.Add(child.gameObject);
            foreach (Transform child2 in child)
            {
                listaGeral.Add(child2.gameObject);
            }
        }
        
        // Everything collected is combined for static batching under this GameObject.
        StaticBatchingUtility.Combine(listaGeral.ToArray(), this.gameObject);
        // Reseeding from the clock ends the repeatable sequence, so later random events do not
        // follow the map seed.
        Random.seed = (int) System.DateTime.Now.Ticks;
    }

    void Start()
    {
        // Depth follows screen height: each Terreno under this object and each crossing gets z
        // equal to its y.
        foreach (Terreno terreno in GetComponentsInChildren<Terreno>())
        {
            Vector3 position = terreno.transform.position;
            terreno.transform.position = new Vector3(position.x, position.y, position.y);
        }

        foreach (Transform esquina in ruas.transform)
        {
            Vector3 position = esquina.transform.position;
            esquina.transform.position = new Vector3(position.x, position.y, position.y);
        }
    }
    
    /// <summary>
    /// Replays saved state from PlayerPrefsX position arrays. Hospitals and vacant lots are
    /// restored here, and foci, mosquitoes and sick residents in the coroutine. Each saved (x,y)
    /// indexes mapaCasas directly, so a position outside the current grid throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void restaurarInformacoesJogo()
    {
        var posicoesHospital = PlayerPrefsX.GetVector2Array(ControleHospital.PLAYER_PREF_POSICAO_HOSPITAIS);
        foreach (var posicao in posicoesHospital)
        {
            var terreno = Instance().mapaCasas[(int)posicao.x, (int)posicao.y].GetComponent<Terreno>();
            ControleHospital.Instance().createHospital(terreno, true);
        }

        var posicoesTerrenos = PlayerPrefsX.GetVector2Array(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS);
        foreach (var posicao in posicoesTerrenos)
        {
            var terreno = Instance().mapaCasas[(int)posicao.x, (int)posicao.y].GetComponent<Terreno>();
            terreno.transformarEmBaldio(true);
        }
        
        StartCoroutine(restaurarInformacoesJogoAsync());
    }

    public IEnumerator restaurarInformacoesJogoAsync()
    {
        // The rest waits half a second. Only the x and y of each stored Vector3 are used.
        yield return new WaitForSeconds(0.5f);
        var posicoesFoco = PlayerPrefsX.GetVector3Array(ControleFocos.PLAYER_PREF_POSICAO_FOCOS);
        foreach (var posicao in posicoesFoco)
        {
            var terreno = Instance().mapaCasas[(int)posicao.x, (int)posicao.y].GetComponent<Terreno>();
            ControleFocos.Instance().addFoco(terreno);
            // Each restored focus also scatters its garden's objects, so the lot must have a
            // jardim.
            terreno.jardim.baguncarObjetos();
        }

        var posicoesMosquito = PlayerPrefsX.GetVector3Array(ControleMosquito.PLAYER_PREF_POSICAO_MOSQUITO);
        foreach (var posicao in posicoesMosquito)
        {
            var terreno = Instance().mapaCasas[(int)posicao.x, (int)posicao.y].GetComponent<Terreno>();
            // Mosquitoes are restored by switching the lot's marker directly, whose state decides
            // whether it changes.
            terreno.marker.toMosquitoMarkerState();
        }

        var posicoesEnfermos = PlayerPrefsX.GetVector3Array(ControleEnfermos.PLAYER_PREF_POSICAO_ENFERMOS);
        foreach (var posicao in posicoesEnfermos)
        {
            var terreno = Instance().mapaCasas[(int)posicao.x, (int)posicao.y].GetComponent<Terreno>();
            ControleEnfermos.Instance().addEnfermo(terreno);
        }
    }

    public int getQtdeTotalQuadras()
    {
        return sizeX * sizeY;
    }

    public static Vector3 obterPosicaoMatrizCruzamentos(Vector3 posicaoTela)
    {
        // Inverse of obterPosicaoTela. Solving x = 5(i-j) and y = 2.5(i+j) gives j = (y/2.5 -
        // x/5)/2 and i = j + x/5. Example: screen (5, 7.5) gives j = (3 - 1)/2 = 1 and i = 2.
        // Off-grid points give fractional values.
        float eixoY = ((posicaoTela.y / 2.5f) - (posicaoTela.x / 5f)) / 2;
        float eixoX = eixoY + (posicaoTela.x / 5f);

        return new Vector3(eixoX, eixoY);
    }

    public static Vector3 obterPosicaoTela(Vector3 posicaoMatriz)
    {
        // Example: crossing (2,1) maps to (5, 7.5).
        float posicaoX = 5 * (posicaoMatriz.x - posicaoMatriz.y);
        float posicaoY = 2.5f * (posicaoMatriz.x + posicaoMatriz.y);

        return new Vector3(posicaoX, posicaoY);
    }

    public RuaCruzamento obterCruzamentoPorPosition(Vector3 position)
    {
        // Linear search over every RuaCruzamento under the GameController, comparing x and y as
        // exact floats; returns null when nothing matches.
        var cruzamentos = GameController.Instance().transform.GetComponentsInChildren<RuaCruzamento>();
        foreach (RuaCruzamento rua in cruzamentos)
        {
            if (rua.transform.position.x == position.x)
            {
                if (rua.transform.position.y == position.y)
                {
                    return rua;
                }
            }
        }

        return null;
    }
}
