/*
 * Loads the preferences panel from PlayerPrefs and pushes the volume slider to the audio listener
 * every frame. Toggle changes are saved at once, but the volume is saved only when the panel
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlePreferences : MonoBehaviour {

    public GameObject modalGameObject;
    public GameObject florestaObject;
    public Slider sliderVolume;

    public Toggle naviSystemToggle;
    public Toggle arvoreToggle;

    public static string PLAYER_PREF_VOLUME_SOM = "volume";
    public static string PLAYER_PREF_ARVORE_FLORESTA = "arvoreFloresta";

    void Start () {
        int navBarOnOff = PlayerPrefs.GetInt(ControleNavBar.NAVBAR_ON_OFF, 0);
        if(navBarOnOff == 0) {
            naviSystemToggle.isOn = false;
        } else {
            naviSystemToggle.isOn = true;
        }
        // The forest key is stored inverted. A value of 1, also the default, means trees visible
        // and the toggle off; 0 means the toggle is on and the forest hidden.
        int arvoreOnOff = PlayerPrefs.GetInt(PLAYER_PREF_ARVORE_FLORESTA, 1);
        if (arvoreOnOff == 1) {
            arvoreToggle.isOn = false;
        } else {
            arvoreToggle.isOn = true;
        }
        // Defaults to 75 when no volume was saved.
        sliderVolume.value = PlayerPrefs.GetFloat(PLAYER_PREF_VOLUME_SOM, 75);
	}
	
	void Update () {
        AudioListener.volume = sliderVolume.value;
	}

    public void showHideNavSystem(bool active) {
        ControleNavBar.Instance().ligaDesliga(active);
    }

    public void showHideFloresta(bool active) {
        florestaObject.SetActive(!active);
        PlayerPrefs.SetInt(PLAYER_PREF_ARVORE_FLORESTA, active ? 0 : 1);
    }

    /// <summary>
    /// Opening the panel pauses the game; hidePreferences resumes it.
    /// </summary>
    public void showPreferences() {
        modalGameObject.SetActive(true);
        ControlePause.Instance().pauseGame();
    }

    public void hidePreferences() {
        PlayerPrefs.SetFloat(PLAYER_PREF_VOLUME_SOM, sliderVolume.value);
        modalGameObject.SetActive(false);
        ControlePause.Instance().continueGame();
    }


}
