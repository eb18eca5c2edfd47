/*
 * Holds a pause flag that sets Time.timeScale to 0 or 1 and swaps the pause button sprite to
 * match. Toggling through ligaDesliga also opens the shared modal with one button wired to
 * continueGame, so dismissing it resumes play. pauseGame and continueGame change state without a
 * modal. Other scripts reach the scene's instance through Instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class ControlePause : MonoBehaviour 
{
	public Sprite spritePauseDesligado;
	public Sprite spritePausado;
	
	public Sprite modalIcon;
	public Sprite leftButtonIcon;
	
	private UnityAction continueAction;
	private bool paused;

	public GameObject pauseObject;
	static ControlePause controlePause;

	/// <summary>
	/// Searches the scene only while the cached reference is missing or destroyed; if none is found
	/// it logs an error and returns null.
	/// </summary>
	public static ControlePause Instance ()
	{
		if (!controlePause) {
			controlePause = FindObjectOfType(typeof (ControlePause)) as ControlePause;
			if (!controlePause)
				Debug.LogError ("There needs to be one active ControlePause script on a GameObject in your scene");
		}
		
		return controlePause;
	}

	void Awake()
	{
		continueAction = new UnityAction (continueGame);
		// paused starts false, so on load this resets timeScale to 1 and shows the unpaused
		// sprite.
		verificaImagem (false);
	}
	
	public void ligaDesliga(){
		paused = !paused;
		verificaImagem (true);
	}

	private void verificaImagem(bool modal){
		if (paused) {
			if(modal){
				ModalPanelDetails details = new ModalPanelDetails ();
				details.title = "Pause";
				details.question= "Jogo parado!";
				details.iconImage = modalIcon;
				details.button1Details = new EventButtonDetails ();
				details.button1Details.unityAction = continueAction;
				details.button1Details.buttonBackground = leftButtonIcon;
				ModalPanel.Instance().NewChoice (details);
			}
			Time.timeScale = 0f;
			pauseObject.GetComponent<Image> ().sprite = spritePausado;
		} else {
			Time.timeScale = 1.0f;
			pauseObject.GetComponent<Image> ().sprite = spritePauseDesligado;
		}
	}

	public bool isPaused()
	{
		return paused;
	}

	public void pauseGame(){
		paused = true;
		verificaImagem (false);
	}

	public void continueGame(){
		paused = false;
		verificaImagem (false);
	}

	delegate void MyFunction();
	IEnumerator Wait(float time, MyFunction funcao){
		
		yield return new WaitForSeconds(time);
		funcao();
		
	}
}
