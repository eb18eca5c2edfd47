/*
 * Shows or hides the navigation controls and the zoom slider together, and saves the choice in
 * PlayerPrefs as 1 for on and 0 for off.
 */
using UnityEngine;

public class ControleNavBar : MonoBehaviour {

    public GameObject navSystem;
    public GameObject zoomSlider;
    private static ControleNavBar controleNavBar;

    public static string NAVBAR_ON_OFF = "navbar";

    public static ControleNavBar Instance() {
        if (!controleNavBar) {
            controleNavBar = FindObjectOfType(typeof(ControleNavBar)) as ControleNavBar;
            if (!controleNavBar)
                Debug.LogError("There needs to be one active ControleNavBar script on a GameObject in your scene");
        }
        return controleNavBar;
    }

    public void ligaDesliga(bool active) {
        navSystem.SetActive(active);
        zoomSlider.SetActive(active);
        if (active) {
            PlayerPrefs.SetInt(NAVBAR_ON_OFF, 1);
        }
        else {
            PlayerPrefs.SetInt(NAVBAR_ON_OFF, 0);
        }
    }

    /// <summary>
    /// Applies the saved state and returns it; an absent key counts as off. Any stored value other
    /// than 0 or 1 leaves both objects as they are and returns false.
    /// </summary>
    public bool voltaEstadoSalvo() {
        int active = PlayerPrefs.GetInt(NAVBAR_ON_OFF, 0);
        if(active == 1) {
            navSystem.SetActive(true);
            zoomSlider.SetActive(true);
            return true;
        } else if (active == 0) {
            navSystem.SetActive(false);
            zoomSlider.SetActive(false);
            return false;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Hides both objects without changing the saved preference.
    /// </summary>
    public void desliga() {
        navSystem.SetActive(false);
        zoomSlider.SetActive(false);
    }

}
