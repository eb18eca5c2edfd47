/*
 * Holds the targeting state for the leaflet and insecticide tools. Activating a tool shows the
 * shared reticle scaled for that tool, sets the flags read elsewhere and switches the interface
 * into target mode; desativar hides the reticle and clears every flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControleAlvo : MonoBehaviour
{
    public GameObject alvo;
    public bool panfletoAtivo;
    public bool inseticidaAtivo;
    public float tamanhoPanfleto;
    public float tamanhoInseticida;
    public bool ativo;

    private static ControleAlvo controleAlvo;
    /// <summary>
    /// Cached lookup of the scene's ControleAlvo; logs an error and returns null if none exists.
    /// </summary>
    public static ControleAlvo Instance()
    {
        if (!controleAlvo)
        {
            controleAlvo = FindObjectOfType(typeof(ControleAlvo)) as ControleAlvo;
            if (!controleAlvo)
            {
                Debug.LogError("There needs to be one active ControleAlvo script on a GameObject in your scene");
            }
        }
        return controleAlvo;
    }

    public void ativarPanfleto()
    {
        ControleInterface.Instance().ativarModoAlvoPanfleto();
        alvo.SetActive(true);
        // Only x and y are scaled; z stays 1.
        alvo.transform.localScale = new Vector3(tamanhoPanfleto, tamanhoPanfleto, 1);
        ativo = true;
        panfletoAtivo = true;
    }
    public void ativarInseticida()
    {
        ControleInterface.Instance().ativarModoAlvoInseticida();
        alvo.SetActive(true);
        alvo.transform.localScale = new Vector3(tamanhoInseticida, tamanhoInseticida, 1);
        ativo = true;
        inseticidaAtivo = true;
    }
    public void desativar()
    {
        ControleInterface.Instance().sairModoAlvo();
        alvo.SetActive(false);
        ativo = false;
        panfletoAtivo = false;
        inseticidaAtivo = false;
    }

}
