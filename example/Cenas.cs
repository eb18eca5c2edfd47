// The host's part of the Unity scenes, which are not written as files: each builder creates the
// objects, components, field values and button wiring that the game's scripts need. Sprites and
// sounds are blank placeholders named after their fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Static builders for every scene, plus the prefabs they share. Registrar must run before any
    /// scene is built, because Level1 and Recordes read the prefab fields that CriarPrefabs fills,
    /// and those fields stay null until then. Creation order inside a builder can matter, as the
    /// tutorial comment in Level1 shows.
    /// </summary>
    public static class Cenas
    {
        /// <summary>The marker timer's clip length at speed 1.</summary>
        public static float duracaoMarcador = 20f;

        /// <summary>
        /// CriarPrefabs sets these once per Registrar call, and every later scene build reads them,
        /// so all builds of a scene reuse the same prefab objects. ambulanciaPrefab is read only
        /// inside CriarPrefabs, to hand the hospital its ambulance.
        /// </summary>
        static GameObject hospitalPrefab, ambulanciaPrefab, caminhaoPrefab, cruzamentoPrefab, recordePrefab;
        /// <summary>
        /// CriarPrefabs fills this with the five house prefabs, Casa1 to Casa5, in that order.
        /// Level1 passes this one list object to all three of Mapa's phase lists.
        /// </summary>
        static readonly List<GameObject> casasPrefabs = new List<GameObject>();

        /// <summary>
        /// Clearing first matters because CriarPrefabs only appends: a second call without it would
        /// leave ten houses in the list, five from each call. The scene builders read the prefab
        /// fields when they run, not when they are registered.
        /// </summary>
        public static void Registrar()
        {
            casasPrefabs.Clear();
            CriarPrefabs();
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene("Level1", Level1);
            Engine.RegisterScene("Recordes", Recordes);
            // The two text screens share Tela. The lambdas delay the call, so the title and text
            // objects are created only when that scene is built.
            Engine.RegisterScene("Ajuda", () => Tela("Ajuda", "Toque nas casas com focos, limpe os jardins e trate os doentes."));
            Engine.RegisterScene("Creditos", () => Tela("Creditos", "Jogo educativo de combate à dengue."));
        }

        // ---- helpers ----

        static GameObject Novo(string nome, GameObject pai = null, bool ativo = true)
        {
            // SetParent with false keeps the child's local position, rotation and scale as given
            // instead of preserving its world placement, so positions set later are relative to
            // the parent. When ativo is false, the object is created active and switched off
            // afterwards.
            GameObject go = new GameObject(nome);
            if (pai != null) go.transform.SetParent(pai.transform, false);
            if (!ativo) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Each call makes a new, separate asset named after the field it fills. Two calls with the
        /// same name give two distinct objects, as with the rain controller's clip and its somChuva
        /// field.
        /// </summary>
        static Sprite S(string nome) { return new Sprite(nome); }
        static AudioClip Som(string nome) { return new AudioClip(nome); }

        static Text Texto(string nome, GameObject pai, string valor = "", bool ativo = true)
        {
            Text t = Novo(nome, pai, ativo).AddComponent<Text>();
            t.text = valor;
            return t;
        }

        /// <summary>
        /// The label lives on a child named "Text", which is why the modal builders reach it with
        /// GetComponentsInChildren&lt;Text&gt;(true)[0]. A null acao leaves onClick empty, for
        /// buttons wired afterwards or left without a listener. The label falls back to the object
        /// name, so "Recordes" shows "Recordes".
        /// </summary>
        static Button Botao(string nome, GameObject pai, UnityAction acao, string rotulo = null, bool ativo = true)
        {
            GameObject go = Novo(nome, pai, ativo);
            go.AddComponent<Image>();
            Button b = go.AddComponent<Button>();
            if (acao != null) b.onClick.AddListener(acao);
            Texto("Text", go, rotulo ?? nome);
            return b;
        }

        /// <summary>
        /// Same pattern as Botao, for a toggle: the listener receives the new bool state, and the
        /// caption is a child named "Label".
        /// </summary>
        static Toggle Alternar(string nome, GameObject pai, UnityAction<bool> acao, string rotulo)
        {
            GameObject go = Novo(nome, pai);
            Toggle t = go.AddComponent<Toggle>();
            if (acao != null) t.onValueChanged.AddListener(acao);
            Texto("Label", go, rotulo);
            return t;
        }

        /// <summary>
        /// The value is assigned after both limits, so it is measured against the final range. The
        /// zoom slider, for example, gets 5 to 15 and then the camera's 10.
        /// </summary>
        static Slider Barra(string nome, GameObject pai, float min, float max, float valor, bool ativo = true)
        {
            Slider s = Novo(nome, pai, ativo).AddComponent<Slider>();
            s.maxValue = max;
            s.minValue = min;
            s.value = valor;
            return s;
        }

        /// <summary>
        /// Positions are local to the parent and z is always 0. The renderer is returned so callers
        /// can reach its object or its sprite.
        /// </summary>
        static SpriteRenderer Desenho(string nome, GameObject pai, string sprite, float x = 0, float y = 0, bool ativo = true)
        {
            GameObject go = Novo(nome, pai, ativo);
            go.transform.localPosition = new Vector3(x, y, 0);
            SpriteRenderer r = go.AddComponent<SpriteRenderer>();
            r.sprite = S(sprite);
            return r;
        }

        /// <summary>
        /// Controllers are root objects, named after their type unless a name is given. The method
        /// returns the component, not the object.
        /// </summary>
        static T Controle<T>(string nome = null) where T : Component
        {
            return Novo(nome ?? typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// The AudioSource goes on the component's own object. It is returned so a caller can give
        /// it a clip, as the rain controller does.
        /// </summary>
        static AudioSource ComSom(Component c)
        {
            return c.gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// The camera is placed at z -100, so the sprites built here, at z 0 to -2, lie in front of
        /// it. orthographicSize is half the visible height in world units: 5 for the menu screens
        /// and 10 in Level1. The MainCamera tag is what Unity's Camera.main looks for.
        /// </summary>
        static Camera Camera(float tamanho)
        {
            GameObject go = Novo("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -100);
            Camera c = go.AddComponent<Camera>();
            c.orthographicSize = tamanho;
            return c;
        }

        /// <summary>
        /// Every scene builds one, with the button sound and an AudioSource on the same object.
        /// </summary>
        static GameController GameController()
        {
            GameController gc = Controle<GameController>();
            gc.somBotao = Som("somBotao");
            ComSom(gc);
            return gc;
        }

        /// <summary>
        /// The dialog body starts inactive under the controller. Buttons 1 to 3 get no listener
        /// here. Their label is the only Text below each button, so index 0 is that label. The
        /// close button gets two listeners, added in the order ClosePanel, then continueGame.
        /// </summary>
        static ModalPanel ModalPanel()
        {
            ModalPanel mp = Controle<ModalPanel>();
            GameObject painel = Novo("Painel", mp.gameObject, false);
            painel.AddComponent<BringToFront>();
            mp.modalPanelObject = painel;
            mp.title = Texto("Titulo", painel);
            mp.question = Texto("Pergunta", painel);
            mp.iconImage = Novo("Icone", painel).AddComponent<Image>();
            mp.iconImage2 = Novo("Icone2", painel).AddComponent<Image>();
            mp.button1 = Botao("Botao1", painel, null);
            mp.button2 = Botao("Botao2", painel, null);
            mp.button3 = Botao("Botao3", painel, null);
            mp.btnText1 = mp.button1.GetComponentsInChildren<Text>(true)[0];
            mp.btnText2 = mp.button2.GetComponentsInChildren<Text>(true)[0];
            mp.buttonQuit = Botao("Fechar", painel, mp.ClosePanel, "X");
            mp.buttonQuit.onClick.AddListener(mp.continueGame);
            return mp;
        }

        /// <summary>
        /// pauseObject is whatever object the caller supplies: Menu passes a bare Image object, and
        /// Level1 passes the pause button itself. The four sprites are set here, so both scenes get
        /// the same icon names.
        /// </summary>
        static ControlePause ControlePause(GameObject pauseObject)
        {
            ControlePause cp = Controle<ControlePause>();
            cp.spritePauseDesligado = S("spritePauseDesligado");
            cp.spritePausado = S("spritePausado");
            cp.modalIcon = S("modalIcon");
            cp.leftButtonIcon = S("leftButtonIcon");
            cp.pauseObject = pauseObject;
            return cp;
        }

        /// <summary>
        /// The background, text and bar are all created inactive, so none of them shows when the
        /// scene starts.
        /// </summary>
        static ControleLoading ControleLoading()
        {
            ControleLoading cl = Controle<ControleLoading>();
            cl.background = Novo("Fundo", cl.gameObject, false);
            cl.texto = Texto("Texto", cl.gameObject, "", false);
            cl.loadingBar = Novo("Barra", cl.gameObject, false).AddComponent<Image>();
            return cl;
        }

        /// <summary>
        /// cena is stored as the scene field and sair as quitGame. Menu is the only builder that
        /// passes true.
        /// </summary>
        static ControleVoltar ControleVoltar(string cena, bool sair)
        {
            ControleVoltar cv = Controle<ControleVoltar>();
            cv.scene = cena;
            cv.quitGame = sair;
            cv.Icon = S("Icon");
            cv.buttonIconLeft = S("buttonIconLeft");
            cv.buttonIconRight = S("buttonIconRight");
            return cv;
        }

        // ---- scenes ----

        static void Menu()
        {
            // ControleMenu keeps references to the three stored buttons. Ajuda and Créditos are
            // only wired to their methods.
            Camera(5);
            GameController();
            ControleMenu menu = Controle<ControleMenu>();
            menu.modalIcon = S("modalIcon");
            menu.leftButtonIcon = S("leftButtonIcon");
            menu.rightButtonIcon = S("rightButtonIcon");
            menu.botaoNovoJogo = Botao("NovoJogo", menu.gameObject, menu.novoJogo, "Novo Jogo");
            menu.botaoContinuarJogo = Botao("ContinuarJogo", menu.gameObject, menu.continuarJogo, "Continuar");
            menu.botaoRecordes = Botao("Recordes", menu.gameObject, menu.recordes);
            Botao("Ajuda", menu.gameObject, menu.ajuda);
            Botao("Creditos", menu.gameObject, menu.creditos, "Créditos");
            // The modal, pause, loading and back controllers are built as separate root objects
            // after the menu, from the same helpers Level1 uses.
            ModalPanel();
            ControlePause(Novo("Pause").AddComponent<Image>().gameObject);
            ControleLoading();
            ControleVoltar("Menu", true);
            // A second modal control with its own button, wired to testModalPanel and given the
            // same three icon names as the menu.
            TestModalPanel teste = Controle<TestModalPanel>();
            teste.modalIcon = S("modalIcon");
            teste.leftButtonIcon = S("leftButtonIcon");
            teste.rightButtonIcon = S("rightButtonIcon");
            Botao("TesteModal", teste.gameObject, teste.testModalPanel, "Teste Modal");
        }

        /// <summary>
        /// Shared by the Ajuda and Creditos scenes. The title and text are root objects. The back
        /// button sits on the ControleVoltar object, whose scene is Menu with quitGame false, and
        /// calls its voltar.
        /// </summary>
        static void Tela(string titulo, string texto)
        {
            Camera(5);
            GameController();
            Texto("Titulo", null, titulo);
            Texto("Texto", null, texto);
            ControleVoltar voltar = ControleVoltar("Menu", false);
            Botao("Voltar", voltar.gameObject, voltar.voltar);
        }

        /// <summary>
        /// The panel gets a RectTransform from the start and is then parented with false, so it
        /// keeps its local layout under the controller. The Voltar button calls the records
        /// controller's own voltar; the ControleVoltar built after it is a separate object with no
        /// button.
        /// </summary>
        static void Recordes()
        {
            Camera(5);
            GameController();
            ControleRecordes cr = Controle<ControleRecordes>();
            cr.recordePrefab = recordePrefab;
            cr.painelRecorde = new GameObject("Painel", typeof(RectTransform));
            cr.painelRecorde.transform.SetParent(cr.transform, false);
            Botao("Voltar", cr.gameObject, cr.voltar);
            ControleVoltar("Menu", false);
        }

        static void Level1()
        {
            // Size 10 lies inside the zoom slider's 5 to 15 range, and the slider starts at this
            // value, so the two agree at the start.
            Camera cam = Camera(10);
            GameController gc = GameController();
            gc.gameObject.AddComponent<AoClicarController>();
            gc.gameObject.AddComponent<AdjustFPS>();

            GameObject hud = Novo("HUD");
            GameObject esquerda = Novo("BotoesEsquerda", hud);
            GameObject direita = Novo("BotoesDireita", hud);
            GameObject navi = Novo("NaviSystem", hud, false);
            // The slider is hidden at start. The lambda captures cam and writes each new value
            // straight into orthographicSize, so a value of 15 gives a view 30 world units high.
            Slider zoom = Barra("Zoom", hud, 5, 15, cam.orthographicSize, false);
            zoom.onValueChanged.AddListener(v => cam.orthographicSize = v);

            // CameraDrag, TouchCamera and ControleAlvo all sit on the camera object, and the drag
            // script gets the zoom slider. The target sprite is a hidden child of the camera at
            // (0, 1.5), so it moves with the view.
            CameraDrag drag = cam.gameObject.AddComponent<CameraDrag>();
            drag.slider = zoom;
            cam.gameObject.AddComponent<TouchCamera>();
            ControleAlvo alvo = cam.gameObject.AddComponent<ControleAlvo>();
            alvo.alvo = Desenho("Alvo", cam.gameObject, "alvo", 0, 1.5f, false).gameObject;
            alvo.tamanhoPanfleto = 11;
            alvo.tamanhoInseticida = 11;

            // The map hangs under the GameController object, with its own containers for buildings
            // and streets. Both of its sides start at Mapa.QTDE_INICIAL_QUADRAS.
            Mapa mapa = Novo("Mapa", gc.gameObject).AddComponent<Mapa>();
            mapa.predios = Novo("Predios", mapa.gameObject);
            mapa.ruas = Novo("Ruas", mapa.gameObject);
            mapa.sizeX = mapa.sizeY = Mapa.QTDE_INICIAL_QUADRAS;
            mapa.quantidadeHospital = 1;
            mapa.cruzamento = cruzamentoPrefab;
            mapa.prediosFase1Tamanho31 = casasPrefabs;
            // Each count list has five entries, as many as the houses in casasPrefabs. Each list's
            // sum equals the number in its field name: 7+6+6+6+6 = 31, 8×5 = 40 and 12+11×4 = 56.
            // All three phases receive the same house list.
            mapa.quantidadeFase1Tamanho31 = new List<int> { 7, 6, 6, 6, 6 };
            mapa.prediosFase2Tamanho40 = casasPrefabs;
            mapa.quantidadeFase2Tamanho40 = new List<int> { 8, 8, 8, 8, 8 };
            mapa.prediosFase3Tamanho56 = casasPrefabs;
            mapa.quantidadeFase3Tamanho56 = new List<int> { 12, 11, 11, 11, 11 };
            // The projector has its own root object. The Neblina object carries its sprite and
            // script but is not assigned to any field here.
            mapa.projetorNeblina = Controle<Projector>("ProjetorNeblina");
            GameObject neblina = new GameObject("Neblina", typeof(RectTransform));
            neblina.AddComponent<SpriteRenderer>().sprite = S("neblina");
            neblina.AddComponent<Neblina>();

            ModalPanel();
            // Built before the money so that its Start pauses the first game before any income.
            ControleTutorial tutorial = Controle<ControleTutorial>();
            tutorial.iconMensagem1 = S("iconMensagem1");
            tutorial.iconMarkerAgua = S("iconMarkerAgua");
            tutorial.iconMarkerEnfermo = S("iconMarkerEnfermo");
            tutorial.iconMarkerInseticida = S("iconMarkerInseticida");
            tutorial.iconMarkerTV = S("iconMarkerTV");
            tutorial.buttonIcon = S("buttonIcon");

            // Built like ModalPanel, with an extra price text. Its close button only calls
            // ClosePanel, without the continueGame listener that the generic dialog adds.
            ModalPanelCampanha campanha = Controle<ModalPanelCampanha>();
            GameObject painelCampanha = Novo("Painel", campanha.gameObject, false);
            painelCampanha.AddComponent<BringToFront>();
            campanha.modalPanelObject = painelCampanha;
            campanha.title = Texto("Titulo", painelCampanha);
            campanha.question = Texto("Pergunta", painelCampanha);
            campanha.preco = Texto("Preco", painelCampanha);
            campanha.iconImage = Novo("Icone", painelCampanha).AddComponent<Image>();
            campanha.button1 = Botao("BotaoCampanha1", painelCampanha, null);
            campanha.button2 = Botao("BotaoCampanha2", painelCampanha, null);
            campanha.button3 = Botao("BotaoCampanha3", painelCampanha, null);
            campanha.btnText1 = campanha.button1.GetComponentsInChildren<Text>(true)[0];
            campanha.btnText2 = campanha.button2.GetComponentsInChildren<Text>(true)[0];
            campanha.buttonQuit = Botao("Fechar", painelCampanha, campanha.ClosePanel, "X");

            // The four answer toggles get no listener and empty captions, and there is a single
            // Responder button. Both question lists are read from JSON while the scene is being
            // built, so a missing or malformed file throws out of Level1.
            ControleQuestion questao = Controle<ControleQuestion>();
            GameObject painelQuestao = Novo("Painel", questao.gameObject, false);
            questao.modalPanelObject = painelQuestao;
            questao.title = Texto("Titulo", painelQuestao);
            questao.question = Texto("Pergunta", painelQuestao);
            questao.resposta1 = Alternar("Resposta1", painelQuestao, null, "");
            questao.resposta2 = Alternar("Resposta2", painelQuestao, null, "");
            questao.resposta3 = Alternar("Resposta3", painelQuestao, null, "");
            questao.resposta4 = Alternar("Resposta4", painelQuestao, null, "");
            questao.button1 = Botao("Responder", painelQuestao, null);
            questao.btnText1 = questao.button1.GetComponentsInChildren<Text>(true)[0];
            questao.buttonQuit = Botao("Fechar", painelQuestao, questao.ClosePanel, "X");
            questao.listaQuestoesFOCO = Questoes("questoesFOCO.json");
            questao.listaQuestoesENFERMO = Questoes("questoesENFERMO.json");

            // The foci bar runs from 0 to 1 and starts at 0. Its text sits beside it on the HUD.
            ControleFocos focos = Controle<ControleFocos>();
            ComSom(focos);
            focos.focoAudio = Som("focoAudio");
            focos.sliderFocos = Barra("Focos", hud, 0, 1, 0);
            focos.sliderText = Texto("FocosTexto", hud);

            ControleEnfermos enfermos = Controle<ControleEnfermos>();
            ComSom(enfermos);
            enfermos.focoAudio = Som("focoAudio");
            enfermos.ambulanciaIcon = S("ambulanciaIcon");
            enfermos.erroIcon = S("erroIcon");
            enfermos.buttonIconLeft = S("buttonIconLeft");
            enfermos.buttonIconRight = S("buttonIconRight");

            // Added with no fields set; ControleTempo below is added the same way.
            Controle<ControleMosquito>();

            ControleAmbulancia ambulancias = Controle<ControleAmbulancia>();
            ComSom(ambulancias);
            ambulancias.slider = Barra("Ambulancias", hud, 0, 0, 0);
            ambulancias.sliderText = Texto("AmbulanciasTexto", hud);
            ambulancias.ambulanciaIcon = S("ambulanciaIcon");
            ambulancias.buttonIconLeft = S("buttonIconLeft");
            ambulancias.somAmbulancia = Som("somAmbulancia");

            ControleHospital hospitais = Controle<ControleHospital>();
            hospitais.hospitalIcon = S("hospitalIcon");
            hospitais.buttonIconLeft = S("buttonIconLeft");
            hospitais.buttonIconRight = S("buttonIconRight");
            hospitais.hospitalPrefab = hospitalPrefab;

            ControleBaldio baldios = Controle<ControleBaldio>();
            baldios.baldioIcon = S("baldioIcon");
            baldios.buttonIconLeft = S("buttonIconLeft");

            // The money text shows ControleDinheiro.granaInicial from the moment it is created.
            ControleDinheiro dinheiro = Controle<ControleDinheiro>();
            dinheiro.dinheiroText = Texto("DinheiroTexto", hud, ControleDinheiro.granaInicial.ToString());
            dinheiro.moneyIcon = S("moneyIcon");
            dinheiro.buttonIconLeft = S("buttonIconLeft");

            Controle<ControleTempo>();

            ControleFase fase = Controle<ControleFase>();
            fase.iconCidade = S("iconCidade");
            fase.iconPrefeitoPerdeu = S("iconPrefeitoPerdeu");
            fase.focoAudio = Som("focoAudio");
            fase.buttonIconLeft = S("buttonIconLeft");

            // The help panel starts hidden, and its X button calls hide.
            HelpPanel ajuda = Controle<HelpPanel>();
            GameObject painelAjuda = Novo("Painel", ajuda.gameObject, false);
            ajuda.helpPanelObject = painelAjuda;
            ajuda.question = Texto("Texto", painelAjuda);
            ajuda.iconImage = Novo("Icone", painelAjuda).AddComponent<Image>();
            ajuda.quitButton = Botao("Fechar", painelAjuda, ajuda.hide, "X");
            ajuda.iconPrefeito = S("iconPrefeito");
            ajuda.iconHospital = S("iconHospital");
            ajuda.iconBalde = S("iconBalde");
            ajuda.iconAmbulancia = S("iconAmbulancia");
            ajuda.iconInseticida = S("iconInseticida");

            // The AudioSource's clip and the somChuva field come from two Som calls, so they are
            // two different AudioClip objects with the same name. The Chuva object starts
            // inactive.
            ControleChuva chuva = Controle<ControleChuva>();
            ComSom(chuva).clip = Som("somChuva");
            chuva.chuva = Novo("Chuva", chuva.gameObject, false);
            chuva.iconeChuva = S("iconeChuva");
            chuva.somChuva = Som("somChuva");

            ControleEpidemia epidemia = Controle<ControleEpidemia>();
            epidemia.iconeChuva = S("iconeChuva");
            epidemia.textoChuva = "Epidemia de dengue! Trate os doentes e elimine os focos do mosquito.";

            ControleSonsCotidiano sons = Controle<ControleSonsCotidiano>();
            ComSom(sons);
            sons.listaSons = new List<AudioClip> { Som("somCachorro"), Som("somCarro"), Som("somCrianca") };

            // The TV fill object sits in the left button group, hidden, with one animator clip
            // named BtnTV. The leaflet fill below follows the same pattern with BtnFolheto.
            ControleTelevisao tv = Controle<ControleTelevisao>();
            tv.tvFill = Novo("TvFill", esquerda, false);
            tv.tvFill.AddComponent<Animator>().clips.Add(new AnimatorClip { name = "BtnTV" });
            tv.campanhaIcon = S("campanhaIcon");
            tv.buttonIconLeft = S("buttonIconLeft");
            tv.buttonIconRight = S("buttonIconRight");

            ControleFolheto folheto = Controle<ControleFolheto>();
            folheto.tvFolheto = Novo("FolhetoFill", esquerda, false);
            folheto.tvFolheto.AddComponent<Animator>().clips.Add(new AnimatorClip { name = "BtnFolheto" });
            folheto.campanhaIcon = S("campanhaIcon");
            folheto.buttonIconLeft = S("buttonIconLeft");
            folheto.buttonIconRight = S("buttonIconRight");

            ControleInseticida inseticida = Controle<ControleInseticida>();
            inseticida.prefabCaminhaoInseticida = caminhaoPrefab;
            inseticida.campanhaIcon = S("campanhaIcon");
            inseticida.buttonIconLeft = S("buttonIconLeft");
            inseticida.buttonIconRight = S("buttonIconRight");

            ControleJardim jardim = Controle<ControleJardim>();
            jardim.iconeErroNoJardim = S("iconeErroNoJardim");
            jardim.buttonIconLeft = S("buttonIconLeft");
            jardim.buttonIconRight = S("buttonIconRight");

            // Kept for the SairJogo button further down, which calls voltarComPergunta.
            ControleVoltar voltar = ControleVoltar("Menu", false);

            // The pause button is created with no listener because ligaDesliga belongs to a
            // ControlePause that can only be built from this button's object. The listener is
            // added once cp exists.
            ControlePause pause = ControlePause(Botao("Pause", direita, null).gameObject);
            pause.pauseObject.GetComponent<Button>().onClick.AddListener(pause.ligaDesliga);

            // The arrow buttons live inside navi, which was created inactive, so they stay hidden
            // until navi is switched on. The nav bar gets both navi and the zoom slider's object.
            ControlePreferences preferencias = Controle<ControlePreferences>();
            ControleNavBar navBar = Controle<ControleNavBar>();
            navBar.navSystem = navi;
            navBar.zoomSlider = zoom.gameObject;
            NaviSystem setas = navi.AddComponent<NaviSystem>();
            Botao("Esquerda", navi, setas.left);
            Botao("Direita", navi, setas.right);
            Botao("Cima", navi, setas.up);
            Botao("Baixo", navi, setas.down);

            // The three campaign buttons follow the two fill objects in the left group. The +1000
            // button's lambda captures dinheiro and passes 1000 on each click.
            Botao("Televisao", esquerda, tv.usarTelevisao, "TV");
            Botao("Folheto", esquerda, folheto.usarCampanhaFolheto);
            Botao("Inseticida", esquerda, inseticida.usarInseticida);
            Botao("Preferencias", direita, preferencias.showPreferences, "Preferências");
            Botao("Dinheiro", direita, () => dinheiro.aumentaDinheiroModal(1000), "+1000");

            // Besides the two button groups, the interface gets four HUD buttons, of which only
            // SairJogo starts visible. The garden controller's back button is the same Button
            // stored as botaoVoltar.
            ControleInterface interfaceJogo = Controle<ControleInterface>();
            interfaceJogo.botoesEsquerda = esquerda;
            interfaceJogo.botoesDireita = direita;
            interfaceJogo.botaoSairJogo = Botao("SairJogo", hud, voltar.voltarComPergunta, "Sair").gameObject;
            interfaceJogo.botaoVoltar = Botao("VoltarJardim", hud, jardim.sairModoJardim, "Voltar", false).gameObject;
            interfaceJogo.botaoEnviarPanfleto = Botao("EnviarPanfleto", hud, folheto.enviaCampanhaProAlvo, "Enviar Panfleto", false).gameObject;
            interfaceJogo.botaoEnviarInseticida = Botao("EnviarInseticida", hud, inseticida.enviaCampanhaProAlvo, "Enviar Inseticida", false).gameObject;
            jardim.botaoVoltarModoJardim = interfaceJogo.botaoVoltar.GetComponent<Button>();

            // The preferences panel starts hidden. Its toggles' listeners receive the new state,
            // and its close button shows its object name as the label.
            GameObject painelPreferencias = Novo("PainelPreferencias", preferencias.gameObject, false);
            preferencias.modalGameObject = painelPreferencias;
            preferencias.sliderVolume = Barra("Volume", painelPreferencias, 0, 100, 0);
            preferencias.naviSystemToggle = Alternar("NavBar", painelPreferencias, preferencias.showHideNavSystem, "Barra de navegação");
            preferencias.arvoreToggle = Alternar("Floresta", painelPreferencias, preferencias.showHideFloresta, "Esconder floresta");
            Botao("Fechar", painelPreferencias, preferencias.hidePreferences);

            // The forest is stored on preferencias so its toggle can reach it. Each pass places
            // one tree in each row at x = i×3 − 3, that is -3, 0 and 3. The lower tree's
            // arvoreSprite is the same list object as the upper tree's lista.
            ControleArvore arvores = Controle<ControleArvore>();
            GameObject floresta = Novo("Floresta", arvores.gameObject);
            preferencias.florestaObject = floresta;
            arvores.arvoresCima = Novo("ArvoresCima", floresta);
            GameObject baixo = Novo("ArvoresBaixo", floresta);
            for (int i = 0; i < 3; i++)
            {
                Arvore arvore = Desenho("Arvore" + i, arvores.arvoresCima, "arvore", i * 3 - 3, 0).gameObject.AddComponent<Arvore>();
                arvore.lista = new List<Sprite> { S("arvore1"), S("arvore2") };
                RandomSprite outra = Desenho("Arvore" + i, baixo, "arvore", i * 3 - 3, 0).gameObject.AddComponent<RandomSprite>();
                outra.arvoreSprite = arvore.lista;
            }

            // In this scene the records controller has no prefab or panel set, unlike in Recordes.
            Controle<ControleRecordes>();
            ControleLoading();

            // The population count and the message line are the last objects built, and the
            // message text starts hidden.
            Controle<ControlePessoas>().numPessoasText = Texto("PopulacaoTexto", hud);
            DisplayManager mensagem = Controle<DisplayManager>();
            mensagem.displayText = Texto("Mensagem", mensagem.gameObject, "", false);
        }

        /// <summary>
        /// Reads Dados/arquivo under AppContext.BaseDirectory, the application's base folder, not
        /// the working directory. The root must be a JSON array of objects, each with a string
        /// "pergunta" and an array "respostas". Each answer object needs a string "resposta" and a
        /// boolean "correta". A missing property throws KeyNotFoundException, and a non-boolean
        /// correta throws InvalidOperationException. An empty array gives an empty list. Nothing
        /// checks how many answers are correct.
        /// </summary>
        static ListQuestao Questoes(string arquivo)
        {
            ListQuestao lista = ScriptableObject.CreateInstance<ListQuestao>();
            lista.questoes = new List<Questao>();
            string caminho = Path.Combine(AppContext.BaseDirectory, "Dados", arquivo);
            // The strings taken out with GetString are ordinary .NET strings, so they stay valid
            // after the using block disposes the document.
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(caminho)))
            {
                foreach (JsonElement q in doc.RootElement.EnumerateArray())
                {
                    Questao questao = ScriptableObject.CreateInstance<Questao>();
                    questao.pergunta = q.GetProperty("pergunta").GetString();
                    questao.respostas = new List<Resposta>();
                    foreach (JsonElement r in q.GetProperty("respostas").EnumerateArray())
                    {
                        Resposta resposta = ScriptableObject.CreateInstance<Resposta>();
                        resposta.resposta = r.GetProperty("resposta").GetString();
                        resposta.correta = r.GetProperty("correta").GetBoolean();
                        questao.respostas.Add(resposta);
                    }
                    lista.questoes.Add(questao);
                }
            }
            return lista;
        }

        // ---- prefabs, built once outside the scenes ----

        static readonly string[][] itens =
        {
            new[] { "Garrafa", "Garrafas vazias devem ficar de cabeça para baixo." },
            new[] { "Pneu", "Pneus velhos devem ficar cobertos e secos." },
            new[] { "Vaso", "Coloque areia nos pratos dos vasos de plantas." },
            new[] { "Calha", "Mantenha as calhas limpas e sem folhas." },
            new[] { "Balde", "Baldes devem ficar virados para baixo." },
            new[] { "CaixaDagua", "A caixa d'água deve ficar sempre tampada." },
        };

        /// <summary>
        /// Order matters here: the ambulance is made before the hospital that stores it, and each
        /// garden prefab before the lot that points to it. Every call appends five houses to
        /// casasPrefabs.
        /// </summary>
        static void CriarPrefabs()
        {
            cruzamentoPrefab = Engine.MakePrefab(new GameObject("Cruzamento"));
            cruzamentoPrefab.AddComponent<RuaCruzamento>();

            recordePrefab = Engine.MakePrefab(new GameObject("Recorde"));
            recordePrefab.AddComponent<Text>();

            ambulanciaPrefab = Engine.MakePrefab(new GameObject("Ambulancia"));
            ambulanciaPrefab.AddComponent<SpriteRenderer>();
            Ambulancia ambulancia = ambulanciaPrefab.AddComponent<Ambulancia>();
            ambulancia.ambulanciaSubindoDireita = S("ambulanciaSubindoDireita");
            ambulancia.ambulanciaSubindoEsquerda = S("ambulanciaSubindoEsquerda");
            ambulancia.ambulanciaDescendoEsquerda = S("ambulanciaDescendoEsquerda");
            ambulancia.ambulanciaDescendoDireita = S("ambulanciaDescendoDireita");

            caminhaoPrefab = Engine.MakePrefab(new GameObject("CaminhaoInseticida"));
            caminhaoPrefab.AddComponent<SpriteRenderer>().sprite = S("caminhao");
            CaminhaoInseticida caminhao = caminhaoPrefab.AddComponent<CaminhaoInseticida>();
            // The smoke particle system is a child of the truck prefab and is stored on the truck
            // script.
            caminhao.fumacinha = Novo("Fumaca", caminhaoPrefab).AddComponent<ParticleSystem>();

            // The hospital's garden uses variant 0, while the houses use 1 to 5. Its collider is 2
            // by 1, the same as each house.
            GameObject jardimHospital = Jardim("JardimHospital", 0);
            hospitalPrefab = Engine.MakePrefab(new GameObject("Hospital"));
            hospitalPrefab.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
            Hospital hospital = hospitalPrefab.AddComponent<Hospital>();
            Lote(hospital, "hospital", jardimHospital);
            // Two parked ambulances are drawn at fixed offsets on the hospital prefab itself.
            hospital.ambulancia1 = Desenho("Ambulancia1", hospitalPrefab, "ambulanciaEstacionada", 0.5f, -0.2f).gameObject;
            hospital.ambulancia2 = Desenho("Ambulancia2", hospitalPrefab, "ambulanciaEstacionada", 0.8f, -0.3f).gameObject;
            hospital.prefabAmbulancia = ambulanciaPrefab;

            // Five houses, Casa1 to Casa5, each with its own sprite casaN and garden variant N.
            for (int i = 1; i <= 5; i++)
            {
                GameObject prefab = Engine.MakePrefab(new GameObject("Casa" + i));
                prefab.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
                Casa casa = prefab.AddComponent<Casa>();
                Lote(casa, "casa" + i, Jardim("JardimCasa" + i, i));

                // The canvas sits one unit above the house and at z -2, nearer the camera than the
                // house sprites at z 0.
                GameObject canvas = Novo("Canvas", prefab);
                canvas.transform.localPosition = new Vector3(0, 1, -2);
                casa.canvas = canvas.AddComponent<Canvas>();
                GameObject marcador = Novo("Marker", canvas);
                Marker marker = marcador.AddComponent<Marker>();
                marcador.AddComponent<Image>();
                // The clip's length copies duracaoMarcador at this moment, so changing that field
                // after Registrar does not alter prefabs already built. The clip carries
                // situacaoFillAmount with value 1 and names fimTempo as its end event.
                marcador.AddComponent<Animator>().clips.Add(new AnimatorClip
                {
                    name = "Tempo", length = duracaoMarcador, parameter = "situacaoFillAmount", value = 1, endEvent = "fimTempo"
                });
                // Clicking the marker calls its clicouMarker, and the icon image starts with
                // iconFoco.
                marcador.AddComponent<Button>().onClick.AddListener(marker.clicouMarker);
                marker.iconFoco = S("iconFoco");
                marker.iconAmbulancia = S("iconAmbulancia");
                marker.iconMosquito = S("iconMosquito");
                marker.iconEnfermo = S("iconEnfermo");
                marker.buttonIconLeft = S("buttonIconLeft");
                marker.imagemIcon = Novo("Icone", marcador).AddComponent<Image>();
                marker.imagemIcon.sprite = marker.iconFoco;
                casa.marker = marker;
                // Each house's menu starts hidden and holds one button that calls createHospital
                // on that house.
                casa.menu = Novo("Menu", canvas, false);
                Botao("ConstruirHospital", casa.menu, casa.createHospital, "Construir Hospital");
                casasPrefabs.Add(prefab);
            }
        }

        /// <summary>The house and vacant-lot sprites and the streets that every lot has.</summary>
        static void Lote(Terreno terreno, string sprite, GameObject jardim)
        {
            // Every lot gets eight street pieces, two per side. The Cima pair mirrors the Frente
            // pair across y, Baixo mirrors Frente across x = 0, and Fundos mirrors Cima. The
            // vacant-lot sprite starts hidden while the house sprite shows.
            GameObject go = terreno.gameObject;
            terreno.casa = Desenho("Casa", go, sprite).gameObject;
            terreno.terrenoBaldio = Desenho("Baldio", go, "terrenoBaldio", 0, 0, false).gameObject;
            terreno.jardimPrefab = jardim;
            terreno.ruaFrente1 = Desenho("RuaFrente1", go, "rua", -1.5f, -0.75f).gameObject;
            terreno.ruaFrente2 = Desenho("RuaFrente2", go, "rua", -0.5f, -1.25f).gameObject;
            terreno.ruaCima1 = Desenho("RuaCima1", go, "rua", -1.5f, 0.75f).gameObject;
            terreno.ruaCima2 = Desenho("RuaCima2", go, "rua", -0.5f, 1.25f).gameObject;
            terreno.ruaBaixo1 = Desenho("RuaBaixo1", go, "rua", 0.5f, -1.25f).gameObject;
            terreno.ruaBaixo2 = Desenho("RuaBaixo2", go, "rua", 1.5f, -0.75f).gameObject;
            terreno.ruaFundos1 = Desenho("RuaFundos1", go, "rua", 1.5f, 0.75f).gameObject;
            terreno.ruaFundos2 = Desenho("RuaFundos2", go, "rua", 0.5f, 1.25f).gameObject;
        }

        /// <summary>A garden: its items in Objetos, the vacant lot's in ObjetosBaldio.</summary>
        static GameObject Jardim(string nome, int variante)
        {
            // The garden repeats the lot's house and vacant-lot sprites but only the Cima and
            // Baixo street pairs. ObjetosBaldio starts inactive.
            GameObject prefab = Engine.MakePrefab(new GameObject(nome));
            JardimTerreno jardim = prefab.AddComponent<JardimTerreno>();
            jardim.casa = Desenho("Casa", prefab, "jardim").gameObject;
            jardim.terrenoBaldio = Desenho("Baldio", prefab, "terrenoBaldio", 0, 0, false).gameObject;
            jardim.ruaCima1 = Desenho("RuaCima1", prefab, "rua", -1.5f, 0.75f).gameObject;
            jardim.ruaCima2 = Desenho("RuaCima2", prefab, "rua", -0.5f, 1.25f).gameObject;
            jardim.ruaBaixo1 = Desenho("RuaBaixo1", prefab, "rua", 0.5f, -1.25f).gameObject;
            jardim.ruaBaixo2 = Desenho("RuaBaixo2", prefab, "rua", 1.5f, -0.75f).gameObject;
            jardim.objetos = Novo("Objetos", prefab);
            jardim.objetosBaldio = Novo("ObjetosBaldio", prefab, false);
            // Takes three consecutive entries of itens, wrapping around. Variant 5 takes indices
            // 5, 0 and 1 (CaixaDagua, Garrafa, Pneu); variant 0 takes Garrafa, Pneu and Vaso. The
            // third item (i = 2) is created with desarrumavel false.
            for (int i = 0; i < 3; i++)
            {
                string[] item = itens[(variante + i) % itens.Length];
                Item(jardim.objetos, item[0], item[1], i, i != 2);
            }
            // The vacant-lot items use positions 0 and 1, and only Lixo is desarrumavel. The shrub
            // at position 3 has no text and is marked decorative.
            Item(jardim.objetosBaldio, "Entulho", "Terrenos baldios devem ficar limpos, sem entulho.", 0, false);
            Item(jardim.objetosBaldio, "Lixo", "Lixo acumulado junta água: descarte no lugar certo.", 1, true);
            Item(jardim.objetos, "Arbusto", "", 3, false).decorativo = true;
            return prefab;
        }

        static ObjetoJardim Item(GameObject pai, string nome, string texto, int posicao, bool desarrumavel)
        {
            // Position p maps to x = 0.35p − 0.5, and y is -0.15 or 0.15 by parity. So p = 0 to 3
            // give (-0.5, -0.15), (-0.15, 0.15), (0.2, -0.15) and (0.55, 0.15). z is then set to
            // -1, nearer the camera than the garden sprite.
            SpriteRenderer r = Desenho(nome, pai, nome + ".spriteCorreto", posicao * 0.35f - 0.5f, (posicao % 2) * 0.3f - 0.15f);
            r.transform.localPosition = new Vector3(r.transform.localPosition.x, r.transform.localPosition.y, -1);
            r.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.25f);
            // Every item starts correct. spriteCorreto is the very sprite the renderer shows, and
            // spriteErrado is a separate one named nome.spriteErrado.
            ObjetoJardim objeto = r.gameObject.AddComponent<ObjetoJardim>();
            objeto.correto = true;
            objeto.desarrumavel = desarrumavel;
            objeto.spriteCorreto = r.sprite;
            objeto.spriteErrado = S(nome + ".spriteErrado");
            objeto.textoEducativo = texto;
            return objeto;
        }
    }
}
