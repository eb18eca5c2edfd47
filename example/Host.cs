// The text host: starts the game at the Menu, runs the typed commands as input over frames and
// tells what changed on screen after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Property events are kept as {kind, path, key, value} and coalesced by key until printed;
    /// log, scene, sound and value events are pairs.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Must match the names Cenas gives the GameController and its Mapa child; the map is left
        /// out of listings by this prefix.
        /// </summary>
        const string Mapa = "GameController/Mapa";
        readonly List<string[]> eventos = new List<string[]>();
        readonly Dictionary<string, object> inicial = new Dictionary<string, object>();
        /// <summary>
        /// vistos holds active objects counted as on screen; hiding one outside it is not reported.
        /// novos holds objects whose creation was seen, the only ones whose removal is reported.
        /// </summary>
        readonly HashSet<GameObject> vistos = new HashSet<GameObject>();
        readonly HashSet<GameObject> novos = new HashSet<GameObject>();
        readonly Dictionary<string, GameObject> objetosDosEventos = new Dictionary<string, GameObject>();
        Vector3 cameraAntes;
        float tamanhoAntes;
        bool encerrado;
        bool cenaNova;

        /// <summary>Starts a fresh game loop with PlayerPrefs kept in the given file, at the Menu.</summary>
        public Host(string arquivoPrefs)
        {
            Engine.Reset();
            PlayerPrefs.Load(arquivoPrefs);
            // The handlers are added before Registrar and LoadScene so the Menu's load and the
            // changes of its first frame are recorded.
            Engine.Changed += Mudou;
            Engine.Logged += linha => eventos.Add(new[] { "log", linha });
            Engine.SceneLoaded += cena => { eventos.Add(new[] { "cena", cena }); VistosDaCena(); cenaNova = true; };
            Cenas.Registrar();
            Engine.LoadScene("Menu");
            // The Menu's first frame runs here, so the first Executar starts from a drawn scene.
            Quadro();
        }

        public bool Encerrado { get { return encerrado; } }

        /// <summary>Runs one command line and returns what changed on screen.</summary>
        public string Executar(string linha)
        {
            // At most two parts, the command word and the rest: "slide Zoom 7" gives "slide" and
            // "Zoom 7". A blank line returns "" without a frame and leaves pending events for the
            // next print.
            string[] p = linha.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) return "";
            string resto = p.Length > 1 ? p[1] : "";
            // Bad arguments become an invalid-command log: FormatException from number parsing,
            // IndexOutOfRangeException when too few numbers are given, ArgumentException from
            // Enum.Parse or Substring. Other exceptions propagate.
            try { Comando(p[0], resto); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                eventos.Add(new[] { "log", "comando inválido: " + linha });
            }
            // A new scene shows after its first frame, as in Unity.
            if (cenaNova) Quadro();
            // Quit is passed to the engine once; Quadro already stops stepping after a quit
            // request.
            if (Engine.quitRequested && !encerrado)
            {
                encerrado = true;
                Engine.Quit();
            }
            return Imprimir();
        }

        void Comando(string comando, string resto)
        {
            switch (comando)
            {
                case "click": Clicar(resto); break;
                case "tap": Tocar(resto); break;
                case "drag":
                    // drag takes four screen numbers: from x, y, then to x, y.
                    float[] d = Numeros(resto);
                    Arrastar(new Vector2(d[0], d[1]), new Vector2(d[2], d[3]));
                    break;
                case "pinch":
                    // pinch takes the finger gap at the start and at the end.
                    float[] n = Numeros(resto);
                    Pinca(n[0], n[1]);
                    break;
                case "scroll":
                    Input.SetScroll(Numeros(resto)[0]);
                    Quadro();
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), resto));
                    Quadro();
                    break;
                case "slide":
                    // The last space splits the value from the slider's name, so names may contain
                    // spaces. Without a space, Substring(0, -1) throws and the line is logged as
                    // invalid.
                    int espaco = resto.LastIndexOf(' ');
                    Slider s = Achar<Slider>(resto.Substring(0, espaco));
                    if (s == null) eventos.Add(new[] { "log", "não achei o slider " + resto });
                    else
                    {
                        // The logged value is read back from the slider after the assignment.
                        s.value = float.Parse(resto.Substring(espaco + 1), CultureInfo.InvariantCulture);
                        eventos.Add(new[] { "valor", Caminho(s.gameObject) + " = " + s.value.ToString(CultureInfo.InvariantCulture) });
                    }
                    Quadro();
                    break;
                // No extra frame is added after the run.
                case "wait": Engine.Run(Numeros(resto)[0]); break;
                case "quit": Application.Quit(); break;
                default: eventos.Add(new[] { "log", "comando desconhecido: " + comando }); break;
            }
        }

        static float[] Numeros(string texto)
        {
            // Invariant culture so "0.5" parses in any locale. An empty text gives an empty array,
            // and the caller's [0] then throws.
            return texto.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        }

        void Quadro()
        {
            cenaNova = false;
            // After a quit request no more frames run, though pending events are still printed.
            if (!Engine.quitRequested) Engine.Step();
        }

        // ---- input ----

        /// <summary>A label that reads NAME first, then a path that ends with it; panels built later
        /// lie on top, so the last match in scene order is clicked.</summary>
        void Clicar(string nome)
        {
            // Pass 0 matches the label text exactly; pass 1 falls back to a plain suffix of the
            // path, which need not start at a '/'. Only interactable, visible buttons and toggles
            // count.
            for (int passo = 0; passo < 2; passo++)
                foreach (GameObject go in Objetos().Reverse())
                {
                    Selectable sel = go.GetComponent<Selectable>();
                    if (!(sel is Button || sel is Toggle) || !sel.interactable || !Visivel(go)) continue;
                    Text rotulo = go.GetComponentInChildren<Text>();
                    if (passo == 0 ? rotulo == null || rotulo.text != nome : !Caminho(go).EndsWith(nome)) continue;
                    // A button fires its onClick, a toggle flips isOn; one frame follows either
                    // way.
                    if (sel is Button b) b.onClick.Invoke();
                    else ((Toggle)sel).isOn = !((Toggle)sel).isOn;
                    Quadro();
                    return;
                }
            eventos.Add(new[] { "log", "nada para clicar: " + nome });
        }

        void Tocar(string alvo)
        {
            // An empty target throws FormatException and is reported as an invalid command.
            if (alvo.Length == 0) throw new FormatException();
            float[] n = null;
            try { n = Numeros(alvo); } catch (FormatException) { }
            Vector2 ponto;
            // Only exactly two numbers make a point; any other text, even a single number, is
            // taken as an object path.
            if (n != null && n.Length == 2) ponto = new Vector2(n[0], n[1]);
            else
            {
                GameObject go = Achar<Transform>(alvo)?.gameObject;
                if (go == null) { eventos.Add(new[] { "log", "não achei " + alvo }); return; }
                // The main camera turns the world position into a screen point, the same space as
                // numeric taps.
                ponto = Camera.main.WorldToScreenPoint(go.transform.position);
            }
            // Press and release take a frame each, and Soltar a third.
            Dedos(TouchPhase.Began, ponto);
            Dedos(TouchPhase.Ended, ponto);
            Soltar();
        }

        void Arrastar(Vector2 de, Vector2 para)
        {
            const int passos = 10;
            Dedos(TouchPhase.Began, de);
            // Ten intermediate positions, one frame each, the last at the target: from (0,0) to
            // (100,0) the moves land at 10, 20 ... 100. A drag runs 13 frames in all.
            for (int i = 1; i <= passos; i++) Dedos(TouchPhase.Moved, de + (para - de) * (i / (float)passos));
            Dedos(TouchPhase.Ended, para);
            Soltar();
        }

        void Pinca(float de, float para)
        {
            const int passos = 10;
            Vector2 centro = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            // i runs 0..11: Began at 0, Moved for 1..10, Ended at 11 with the final gap, since
            // Math.Min holds the fraction at 1.
            for (int i = 0; i <= passos + 1; i++)
            {
                // Multiplying before dividing keeps this in float; Math.Min(i, passos) / passos
                // alone would be integer division. From 100 to 200, i = 1 gives 110.
                float dist = de + (para - de) * Math.Min(i, passos) / passos;
                TouchPhase fase = i == 0 ? TouchPhase.Began : i > passos ? TouchPhase.Ended : TouchPhase.Moved;
                // The two fingers sit left and right of the screen centre, dist apart on a
                // horizontal line.
                Vector2 meio = new Vector2(dist / 2, 0);
                Input.SetTouches(new Touch { fingerId = 0, position = centro - meio, phase = fase },
                                 new Touch { fingerId = 1, position = centro + meio, phase = fase });
                // The mouse follows finger 0 and stays pressed through the Ended frame; Soltar
                // releases it.
                Input.SetMouse(true, centro - meio);
                Quadro();
            }
            Soltar();
        }

        void Dedos(TouchPhase fase, Vector2 ponto)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = ponto, phase = fase });
            // The mouse is held for Began and Moved and released on Ended, at the finger's point.
            Input.SetMouse(fase != TouchPhase.Ended, ponto);
            Quadro();
        }

        void Soltar()
        {
            Input.SetTouches();
            // No touches, and the mouse up where it last was.
            Input.SetMouse(false, Input.mousePosition);
            Quadro();
        }

        /// <summary>Every object of the scene, each root followed by its children in order.</summary>
        static IEnumerable<GameObject> Objetos()
        {
            // Inactive children are included, so hidden panels keep their place in scene order.
            foreach (GameObject go in Engine.Objects())
                if (go.transform.parent == null)
                    foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) yield return t.gameObject;
        }

        /// <summary>The first active, visible object whose path ends with the name.</summary>
        static T Achar<T>(string nome) where T : Component
        {
            // First match in scene order, unlike Clicar, which takes the last.
            foreach (GameObject go in Objetos())
            {
                T c = go.GetComponent<T>();
                if (c != null && Visivel(go) && Caminho(go).EndsWith(nome)) return c;
            }
            return null;
        }

        static bool Visivel(GameObject go)
        {
            // An object scaled to 0 in x or y counts as hidden even while active, such as
            // buildings under Predios.
            Vector3 s = go.transform.lossyScale;
            return go.activeInHierarchy && s.x != 0 && s.y != 0;
        }

        static string Caminho(GameObject go) { return go.transform.Path(); }

        // ---- what changed on screen ----

        void Mudou(UnityEngine.Object o, string propriedade, object antes, object depois)
        {
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            string caminho = Caminho(go);
            // Sounds are recorded as they play and never coalesced.
            if (propriedade == "sound") { eventos.Add(new[] { "som", Convert.ToString(depois) }); return; }
            if (propriedade == "created") novos.Add(go);
            // Removal is reported only for objects whose creation was seen, and only once.
            if (propriedade == "destroyed" && !novos.Remove(go)) return;
            if (propriedade == "active")
            {
                Transform pai = go.transform.parent;
                // Changes under an inactive parent cannot be seen and are dropped.
                if (pai != null && !pai.gameObject.activeInHierarchy) return;
                // Hiding an object never counted as shown is silent.
                if ((bool)depois) vistos.Add(go);
                else if (!vistos.Remove(go)) return;
            }
            // Scaling of any building under Predios collapses into one event keyed by Predios with
            // no object id, so a whole-map change prints one line.
            if (propriedade == "scale" && caminho.StartsWith(Mapa + "/Predios/"))
            {
                Registrar("escala", Mapa + "/Predios", antes, depois, "");
                return;
            }
            Registrar(propriedade, caminho, antes, depois, go);
        }

        /// <summary>
        /// An identity hash that stays with the object, separating objects that share a path.
        /// </summary>
        static string Id(GameObject go) { return "@" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(go); }

        void Registrar(string propriedade, string caminho, object antes, object depois, object objeto)
        {
            string chave = propriedade + ":" + caminho + (objeto is GameObject g ? Id(g) : "");
            // A later change to the same key replaces the earlier event and moves it to the end,
            // while inicial keeps the value before the first change. A value set True then back to
            // False in one command ends equal to its start and is not printed.
            int i = eventos.FindIndex(e => e.Length > 2 && e[2] == chave);
            if (i >= 0) eventos.RemoveAt(i);
            else inicial[chave] = antes;
            eventos.Add(new[] { propriedade, caminho, chave, Convert.ToString(depois, CultureInfo.InvariantCulture) });
            if (objeto is GameObject go) objetosDosEventos[chave] = go;
        }

        void VistosDaCena()
        {
            // After a load, everything active counts as shown, except objects under a Canvas on
            // the map, such as the house markers.
            vistos.Clear();
            foreach (GameObject go in Objetos())
                if (go.activeInHierarchy && !(Caminho(go).StartsWith(Mapa) && go.transform.GetComponentInParent<Canvas>() != null)) vistos.Add(go);
            // Pending property, sound and value events are dropped, since the scene listing shows
            // the state they would report; logs and the scene header stay.
            eventos.RemoveAll(e => e[0] != "log" && e[0] != "cena");
        }

        string Imprimir()
        {
            StringBuilder sb = new StringBuilder();
            HashSet<string> textosDitos = new HashSet<string>();
            ultimoLog = null;
            bool depoisDaCena = false;
            List<GameObject> mostrados = new List<GameObject>();
            foreach (string[] e in eventos)
            {
                // A property that ended where it started is skipped, compared as invariant
                // strings.
                if (e.Length > 2 && Convert.ToString(inicial[e[2]], CultureInfo.InvariantCulture) == e[3]) continue;
                // The scene's listing already shows the final state of all but the map.
                if (e.Length > 2 && depoisDaCena && !e[1].StartsWith(Mapa)) continue;
                if (e[0] != "log")
                {
                    // Any non-log event ends a run of repeated logs and prints its count.
                    Repeticoes(sb);
                    ultimoLog = null;
                }
                switch (e[0])
                {
                    case "log":
                        if (e[1] == ultimoLog) repetidos++;
                        else
                        {
                            Repeticoes(sb);
                            sb.AppendLine("log: " + e[1]);
                        }
                        ultimoLog = e[1];
                        continue;
                    case "created":
                        GameObject criado;
                        // Printed under the object's current path, and only if it still exists.
                        if (objetosDosEventos.TryGetValue(e[2], out criado) && criado) sb.AppendLine("novo " + Caminho(criado));
                        break;
                    case "destroyed": sb.AppendLine("remove " + e[1]); break;
                    case "som": sb.AppendLine("som: " + e[1]); break;
                    case "valor": sb.AppendLine("valor " + e[1]); break;
                    case "cena":
                        sb.AppendLine("== cena " + e[1] + " ==");
                        depoisDaCena = true;
                        Conteudo(sb, null, textosDitos);
                        break;
                    case "active":
                        if (e[3] == "True")
                        {
                            GameObject go;
                            objetosDosEventos.TryGetValue(e[2], out go);
                            // A panel's listing already shows the children that appear with it.
                            if (go && mostrados.Exists(pai => go.transform.IsChildOf(pai.transform))) break;
                            sb.AppendLine("mostra " + e[1]);
                            if (go) { Conteudo(sb, go, textosDitos); mostrados.Add(go); }
                        }
                        else sb.AppendLine("esconde " + e[1]);
                        break;
                    case "scale": sb.AppendLine((e[3] == "0" ? "esconde (escala 0) " : "mostra (escala 1) ") + e[1]); break;
                    case "escala": sb.AppendLine((e[3] == "0" ? "esconde (escala 0) os prédios de " : "mostra (escala 1) os prédios de ") + e[1]); break;
                    case "text":
                        // Button and toggle labels are skipped, as they show in the buttons line.
                        // Substring(5) removes "text:", leaving path plus id, the same key
                        // Conteudo adds, so a text already listed is not printed twice.
                        if (!e[1].EndsWith("/Text") && !e[1].EndsWith("/Label") && textosDitos.Add(e[2].Substring(5))) sb.AppendLine("texto " + e[1] + ": " + Uma(e[3]));
                        break;
                    case "isOn": sb.AppendLine((e[3] == "True" ? "marca " : "desmarca ") + e[1]); break;
                    case "sprite":
                        // Tree sprites under ControleArvore are left out of sprite lines.
                        if (!e[1].StartsWith("ControleArvore/")) sb.AppendLine("sprite " + e[1] + ": " + e[3]); break;
                }
            }
            Repeticoes(sb);
            eventos.Clear();
            inicial.Clear();
            objetosDosEventos.Clear();
            Camera cam = Camera.main;
            // cameraAntes and tamanhoAntes start at zero, so the first print reports the camera;
            // after that only changes are reported.
            if (cam != null && (cam.transform.position != cameraAntes || cam.orthographicSize != tamanhoAntes))
            {
                cameraAntes = cam.transform.position;
                tamanhoAntes = cam.orthographicSize;
                sb.AppendLine("câmera " + cameraAntes + " tamanho " + tamanhoAntes.ToString("0.##", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        string ultimoLog;
        int repetidos;

        /// <summary>A log line said again and again is printed once, with its count.</summary>
        void Repeticoes(StringBuilder sb)
        {
            // Three identical logs in a row print once, followed by "(2 vezes mais)".
            if (repetidos > 0) sb.AppendLine("  (" + repetidos + " vezes mais)");
            repetidos = 0;
        }

        /// <summary>The texts and buttons showing under an object (or the whole scene, less the map).</summary>
        void Conteudo(StringBuilder sb, GameObject raiz, HashSet<string> textosDitos)
        {
            List<string> botoes = new List<string>();
            // With a root, only active children are walked; the whole scene includes inactive
            // ones, which Visivel then skips.
            IEnumerable<GameObject> objetos = raiz == null ? Objetos() : raiz.GetComponentsInChildren<Transform>().Select(t => t.gameObject);
            foreach (GameObject go in objetos)
            {
                string caminho = Caminho(go);
                if (!Visivel(go) || caminho.StartsWith(Mapa)) continue;
                Text t = go.GetComponent<Text>();
                Selectable sel = go.GetComponent<Selectable>();
                Text rotulo = sel == null ? null : go.GetComponentInChildren<Text>();
                // The label is shown in brackets only when it differs from the object name.
                string nome = go.name + (rotulo != null && !string.IsNullOrEmpty(rotulo.text) && rotulo.text != go.name ? " (" + rotulo.text + ")" : "");
                if (sel is Toggle tg) botoes.Add(nome + (tg.isOn ? " [x]" : " [ ]"));
                else if (sel is Button) botoes.Add(nome);
                else if (sel is Slider sl) botoes.Add(nome + " = " + sl.value.ToString("0.##", CultureInfo.InvariantCulture));
                else if (t != null && !string.IsNullOrEmpty(t.text) && go.transform.parent?.GetComponent<Selectable>() == null && textosDitos.Add(caminho + Id(go)))
                    sb.AppendLine("  " + caminho + ": " + Uma(t.text));
            }
            if (botoes.Count > 0) sb.AppendLine("  botões: " + string.Join(", ", botoes));
        }

        /// <summary>
        /// Newlines become " / " so each text stays on one line.
        /// </summary>
        static string Uma(string texto) { return texto.Replace("\n", " / "); }
    }
}
