/*
 * Saves and shows the record list. salvar appends the current played time, in whole seconds, to
 * the int array in PlayerPrefs. Start, when a row prefab is set, reads the records from largest to
 * smallest and adds one numbered text row per record to a panel sized 100 units per row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ControleRecordes : MonoBehaviour {

    public static string PLAYER_PREF_RECORDES = "recordes";

    public GameObject recordePrefab;
    public GameObject painelRecorde;
    private static ControleRecordes controleRecordes;

    public static ControleRecordes Instance() {
        if (!controleRecordes) {
            controleRecordes = FindObjectOfType(typeof(ControleRecordes)) as ControleRecordes;
            if (!controleRecordes)
                Debug.LogError("There needs to be one active ControleRecordes script on a GameObject in your scene");
        }
        return controleRecordes;
    }

    void Start() {
        if (recordePrefab != null) {
            List<int> recordes = getRecordes();
            recordes.Sort();
            recordes.Reverse();
            RectTransform rt = (RectTransform)painelRecorde.transform;
            // Height grows by 100 per record; for example, 3 records give 300.
            rt.sizeDelta = new Vector2(100, recordes.Count * 100);

            for (int i = 0; i < recordes.Count; i++) {
                GameObject recorde = Instantiate(recordePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

                string timeString = getStringRecorde(recordes[i]);
                recorde.GetComponent<Text>().text = (i + 1) + " - " + timeString;
                recorde.transform.SetParent(painelRecorde.transform, false);
            }
        }
    }

    /// <summary>
    /// Formats seconds as Portuguese minutes and seconds, with plurals. For example, 125 gives '2
    /// minutos e 5 segundos', 60 gives '1 minuto', 61 gives '1 minuto e 1 segundo', and 0 gives '0
    /// segundo'.
    /// </summary>
    private string getStringRecorde(int recordeParametro) {
        string recordeString = string.Empty;


        if (recordeParametro == 0) {
            recordeString = "0 segundo";
        } else {
            int minutes = recordeParametro / 60;
            int seconds = recordeParametro - (minutes * 60);

            if (minutes >= 1) {
                recordeString = minutes + " minuto";
                if (minutes > 1) {
                    recordeString = recordeString + "s";
                }
            }

            if (seconds >= 1) {
                if (minutes == 0) {
                    recordeString = seconds + " segundo";
                } else {
                    recordeString = recordeString + " e " + seconds + " segundo";
                }
                if (seconds > 1) {
                    recordeString = recordeString + "s";
                }
            }
        }


        return recordeString;
    }

    public void voltar() {
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Every call adds one entry; the array is neither capped nor deduplicated.
    /// </summary>
    public void salvar() {
        int[] recordes = PlayerPrefsX.GetIntArray(PLAYER_PREF_RECORDES);
        List<int> recordesLista = new List<int>();
        recordesLista.InsertRange(0, recordes);
        // The played time is truncated to a whole number.
        recordesLista.Add((int)ControleTempo.Instance().getTempoJogado());

        PlayerPrefsX.SetIntArray(PLAYER_PREF_RECORDES, recordesLista.ToArray());


    }

    /// <summary>
    /// Returns a new list, largest value first.
    /// </summary>
    public List<int> getRecordes() {
        int[] recordes = PlayerPrefsX.GetIntArray(PLAYER_PREF_RECORDES);
        List<int> recordesLista = new List<int>();
        recordesLista.InsertRange(0, recordes);
        recordesLista.Sort();
        recordesLista.Reverse();

        return recordesLista;
    }

}
