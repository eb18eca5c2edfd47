/*
 * Shows a population of eight per map cell; for example, a 10 by 10 map shows 800.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlePessoas : MonoBehaviour {

    public Text numPessoasText;

    void Start() {
        Mapa mapa = Mapa.Instance();
        numPessoasText.text = (mapa.sizeX * mapa.sizeY * 2 * 4).ToString();
    }

}
