/*
 * Shows a loading screen and loads a scene asynchronously. carregarScene starts a coroutine that
 * turns on the background, text and bar. Then, each frame until the operation finishes, it copies
 * the load operation's progress into the bar fill and a percentage label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControleLoading : MonoBehaviour {

    public string defaultSceneName;
    /// <summary>
    /// Whole-number percent shown in the label. The first label, written before loading starts,
    /// shows whatever value it already holds, which is 0 on a fresh instance.
    /// </summary>
    int loadProgress;
    public GameObject background;
    public Text texto;
    public Image loadingBar;
    private static ControleLoading controleLoading;

    public static ControleLoading Instance() {
        if (!controleLoading) {
            controleLoading = FindObjectOfType(typeof(ControleLoading)) as ControleLoading;
            if (!controleLoading)
                Debug.LogError("There needs to be one active ControleLoading script on a GameObject in your scene");
        }
        return controleLoading;
    }

    public void carregarSceneDefault() {
        carregarScene(defaultSceneName);
    }

    public void carregarScene(string sceneName) {
        StartCoroutine(showLoading(sceneName));
    }

    IEnumerator showLoading(string sceneName) {
        background.SetActive(true);
        texto.gameObject.SetActive(true);

        loadingBar.gameObject.SetActive(true);

        texto.text = "Carregando... " + loadProgress + "%";

        AsyncOperation operacao = Application.LoadLevelAsync(sceneName);

        while (!operacao.isDone) {
            // A progress of 0.45 gives 45 in the label and a bar fill of 0.45.
            loadProgress = (int)(100 * operacao.progress);
            loadingBar.fillAmount = operacao.progress;
            texto.text = "Carregando... " + loadProgress + "%";
            yield return null;
        }

    }

}
