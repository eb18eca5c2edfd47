/*
 * Presents a multiple-choice quiz in a modal. NewChoice draws a random question from the list for
 * the given group, shuffles its answers, writes the shuffled order back into the question, fills
 * four toggles, and wires the confirm button to responder and then ClosePanel. responder compares
 * every toggle with the matching answer's correct flag and calls one of the two actions supplied
 * in the details. pintaTodasErradas colours each shown answer green or red in that same order, so
 * it must follow NewChoice for the same question. A caller that wants the panel to stay open for
 * the colouring calls RemoveCloseButton1 after NewChoice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


/// <summary>
/// Holds the confirm button's title and background, and the actions run when the answer is judged
/// right or wrong.
/// </summary>
public class QuestionEventButtonDetails {

    public string buttonTitle;

    public Sprite buttonBackground;

    public UnityAction unityCorretaAction;
    public UnityAction unityErradaAction;

}

/// <summary>
/// Data for one quiz modal; NewChoice overwrites the question and answer texts with those of the
/// drawn question.
/// </summary>
public class QuestionModalPanelDetails {
    public string title;
    public string question;
    public string resposta1;
    public string resposta2;
    public string resposta3;
    public string resposta4;


    public Sprite iconImage;
    public Sprite panelBackgroundImage;

    public QuestionEventButtonDetails button1Details;

    public bool buttonQuit;

}


public class ControleQuestion : MonoBehaviour {

    public Text title;
    public Text question;
    public Toggle resposta1;
    public Toggle resposta2;
    public Toggle resposta3;
    public Toggle resposta4;
    public Toggle resposta5;

    public Button button1;
    public Text btnText1;
    public Button buttonQuit;
    public GameObject modalPanelObject;

    public ListQuestao listaQuestoesFOCO;
    public ListQuestao listaQuestoesENFERMO;

    private UnityAction questaoCorreta;
    private UnityAction questaoErrada;

    private static ControleQuestion controleQuestion;

    /// <summary>
    /// The question currently shown. Its answer list holds the shuffled order, so index i matches
    /// toggle i+1.
    /// </summary>
    private Questao questao;
    /// <summary>
    /// Green used for correct answers: RGB 0, 150, 0 on a 0 to 255 scale.
    /// </summary>
    private Color corVerde = new Color(0f, 150f / 255f, 0f);

    public static ControleQuestion Instance() {
        if (!controleQuestion) {
            controleQuestion = FindObjectOfType(typeof(ControleQuestion)) as ControleQuestion;
            if (!controleQuestion)
                Debug.LogError("There needs to be one active ControleQuestion script on a GameObject in your scene");
        }

        return controleQuestion;
    }

    /// <summary>
    /// The drawn question needs at least four answers, and only the first four after shuffling are
    /// shown. For any other group value, the question from the previous call is reused.
    /// </summary>
    public void NewChoice(QuestionModalPanelDetails details, GrupoQuestoes grupo) {

        if(grupo == GrupoQuestoes.GrupoSintomas_FOCO) {
            questao = listaQuestoesFOCO.questoes[UnityEngine.Random.Range(0, listaQuestoesFOCO.questoes.Count)];
        }
        // GrupoPrevencao_FOCO has the value of GrupoSintomas_FOCO, so it draws from listaQuestoesFOCO too.
        if (grupo == GrupoQuestoes.GrupoSintomas_ENFERMO) {
            questao = listaQuestoesENFERMO.questoes[UnityEngine.Random.Range(0, listaQuestoesENFERMO.questoes.Count)];
        }

        details.question = questao.pergunta;
        ArrayList respostasArray = new ArrayList(questao.respostas);

        Resposta[] respostasEmbaralhadas = (Resposta[]) ShuffleList(respostasArray).ToArray(typeof(Resposta));

        // Storing the shuffled list in the question lets responder and pintaTodasErradas read the
        // answers in the order shown.
        questao.respostas = new List<Resposta>(respostasEmbaralhadas);
	    details.resposta1 = questao.respostas[0].resposta;
	    details.resposta2 = questao.respostas[1].resposta;
	    details.resposta3 = questao.respostas[2].resposta;
	    details.resposta4 = questao.respostas[3].resposta;

        // Toggles are re-enabled here because responder leaves them disabled.
        resposta1.interactable = true;
        resposta2.interactable = true;
        resposta3.interactable = true;
        resposta4.interactable = true;

        modalPanelObject.SetActive(true);
        button1.gameObject.SetActive(false);

        title.text = details.title;
        question.text = details.question;
        pintaTodasPreto();

        if (details.button1Details != null) {
            if (details.button1Details.buttonBackground) {
                button1.image.sprite = details.button1Details.buttonBackground;
            }
            // Listeners from earlier calls are cleared so each click judges only once. responder
            // is added before ClosePanel so the answer is judged before the panel hides.
            button1.onClick.RemoveAllListeners();
            questaoCorreta = details.button1Details.unityCorretaAction;
            questaoErrada = details.button1Details.unityErradaAction;


            button1.onClick.AddListener(responder);

            button1.onClick.AddListener(ClosePanel);



            //respostas

            resposta1.GetComponentInChildren<Text>().text = details.resposta1;
            resposta2.GetComponentInChildren<Text>().text = details.resposta2;
            resposta3.GetComponentInChildren<Text>().text = details.resposta3;
            resposta4.GetComponentInChildren<Text>().text = details.resposta4;

            resposta1.isOn = false;
            resposta2.isOn = false;
            resposta3.isOn = false;
            resposta4.isOn = false;



            btnText1.text = details.button1Details.buttonTitle;
            button1.gameObject.SetActive(true);
        }

        if (details.buttonQuit) {
            buttonQuit.gameObject.SetActive(true);
        } else {
            buttonQuit.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The answer counts as right only when every toggle matches exactly: each correct answer
    /// checked and each wrong one unchecked. For example, correct flags true, false, true, false
    /// need toggles 1 and 3 on and 2 and 4 off. The toggles then stay locked until the next
    /// NewChoice.
    /// </summary>
    public void responder() {
        GameController.Instance().tocarSomBotao();
        if (questao.respostas[0].correta == resposta1.isOn && 
            questao.respostas[1].correta == resposta2.isOn && 
            questao.respostas[2].correta == resposta3.isOn && 
            questao.respostas[3].correta == resposta4.isOn) {

            questaoCorreta();
        } else {
            questaoErrada();
        }
        resposta1.interactable = false;
        resposta2.interactable = false;
        resposta3.interactable = false;
        resposta4.interactable = false;
    }

    /// <summary>
    /// Leaves responder as the only click action, so the panel stays open after answering.
    /// </summary>
    public void RemoveCloseButton1() {
        button1.onClick.RemoveListener(ClosePanel);
    }

    public void ClosePanel() {
        modalPanelObject.SetActive(false);
    }

    public void pintaTodasPreto() {
        resposta1.GetComponentInChildren<Text>().color = Color.black;
        resposta2.GetComponentInChildren<Text>().color = Color.black;
        resposta3.GetComponentInChildren<Text>().color = Color.black;
        resposta4.GetComponentInChildren<Text>().color = Color.black;
    }

    /// <summary>
    /// Also hides the confirm button so the coloured result cannot be submitted again.
    /// </summary>
    public void pintaTodasErradas() {
        button1.gameObject.SetActive(false);
        if (!questao.respostas[0].correta) {
            resposta1.GetComponentInChildren<Text>().color = Color.red;
        } else {
            resposta1.GetComponentInChildren<Text>().color = corVerde;
        }

        if (!questao.respostas[1].correta) {
            resposta2.GetComponentInChildren<Text>().color = Color.red;
        } else {
            resposta2.GetComponentInChildren<Text>().color = corVerde;
        }

        if (!questao.respostas[2].correta) {
            resposta3.GetComponentInChildren<Text>().color = Color.red;
        } else {
            resposta3.GetComponentInChildren<Text>().color = corVerde;
        }

        if (!questao.respostas[3].correta) {
            resposta4.GetComponentInChildren<Text>().color = Color.red;
        } else {
            resposta4.GetComponentInChildren<Text>().color = corVerde;
        }
    }

    /// <summary>
    /// Picks a random element, moves it to the result and removes it from the input, repeating
    /// until the input is empty; the input ends up empty, which is why NewChoice passes a copy. The
    /// generator is first reseeded from the clock ticks truncated to int.
    /// </summary>
    private ArrayList ShuffleList(ArrayList inputList) {
        ArrayList randomList = new ArrayList();

        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        int randomIndex = 0;
        while (inputList.Count > 0) {
            randomIndex = UnityEngine.Random.Range(0, inputList.Count);
            randomList.Add(inputList[randomIndex]);
            inputList.RemoveAt(randomIndex);
        }


        return randomList;
    }




}
