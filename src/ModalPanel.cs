/*
 * Fills one shared dialog from a ModalPanelDetails object and shows it. NewChoice first hides all
 * three buttons and both icons, then re-enables only those the details supply, so items from a
 * previous dialog stay hidden unless given again. Each supplied button's listeners are replaced by
 * the caller's action, then ClosePanel, and for buttons 1 and 2 GameController's button sound. The
 * RemoveCloseButton methods keep the panel open after a click and must run after NewChoice, which
 * re-adds ClosePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModalPanel : MonoBehaviour
{

	public Text title;
	public Text question;
	public Image iconImage;
	public Image iconImage2;
	public Button button1;
	public Button button2;
	public Button button3;
	public Text btnText1;
	public Text btnText2;
	public Button buttonQuit;
	public GameObject modalPanelObject;
	static ModalPanel modalPanel;


	/// <summary>
	/// Searches the scene only while the cached reference is missing or destroyed; if none is found
	/// it logs an error and returns null.
	/// </summary>
	public static ModalPanel Instance ()
	{
		if (!modalPanel) {
			modalPanel = FindObjectOfType (typeof(ModalPanel)) as ModalPanel;
			if (!modalPanel)
				Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene");
		}

		return modalPanel;
	}


	public void NewChoice (ModalPanelDetails details)
	{
		modalPanelObject.SetActive (true);
		button1.gameObject.SetActive (false);
		button2.gameObject.SetActive (false);
		button3.gameObject.SetActive (false);
		iconImage.gameObject.SetActive(false);
		iconImage2.gameObject.SetActive(false);

		title.text = details.title;
		question.text = details.question;
		// Alignment is set on every call, so each dialog uses its own details' value rather than
		// the previous one.
		question.alignment = details.alinhamentoQuestion;
		if (details.iconImage) {
			iconImage.sprite = details.iconImage;
			iconImage.gameObject.SetActive (true);
		}

		if (details.iconImage2) {
			iconImage2.sprite = details.iconImage2;
			iconImage2.gameObject.SetActive (true);
		}

		if (details.button1Details != null) {
			if (details.button1Details.buttonBackground) {
				// With no background given, the button keeps whatever sprite it last had.
				button1.image.sprite = details.button1Details.buttonBackground;
			}
			// Clearing first stops actions from earlier dialogs firing; the caller's action runs
			// before the panel closes.
			button1.onClick.RemoveAllListeners ();
			button1.onClick.AddListener (details.button1Details.unityAction);
			button1.onClick.AddListener (ClosePanel);
			button1.onClick.AddListener (GameController.Instance().tocarSomBotao);
			btnText1.text = details.button1Details.buttonTitle;
			button1.gameObject.SetActive (true);
		}
	
		if (details.button2Details != null) {
			if (details.button2Details.buttonBackground) {
				button2.image.sprite = details.button2Details.buttonBackground;
			}
			button2.onClick.RemoveAllListeners ();
			button2.onClick.AddListener (details.button2Details.unityAction);
			button2.onClick.AddListener (ClosePanel);
			button2.onClick.AddListener (GameController.Instance().tocarSomBotao);
			button2.gameObject.SetActive (true);
			btnText2.text = details.button2Details.buttonTitle;
		}
	
		if (details.button3Details != null) {
			if (details.button3Details.buttonBackground) {
				button3.image.sprite = details.button3Details.buttonBackground;
				
			}
			button3.onClick.RemoveAllListeners ();
			button3.onClick.AddListener (details.button3Details.unityAction);
			button3.onClick.AddListener (ClosePanel);
			button3.gameObject.SetActive (true);
		}
	
		if (details.buttonQuit) {
			buttonQuit.gameObject.SetActive (true);
		} else {
			buttonQuit.gameObject.SetActive (false);
		}
	}

	public void RemoveCloseButton1(){
		button1.onClick.RemoveListener (ClosePanel);
	}

	public void RemoveCloseButton2(){
		button2.onClick.RemoveListener (ClosePanel);
	}

	public void RemoveCloseButton3(){
		button3.onClick.RemoveListener (ClosePanel);
	}

	// Closes the current modal panel
	public void ClosePanel ()
	{
		modalPanelObject.SetActive (false);
	}

	public void continueGame(){
		ControlePause.Instance().continueGame();
	}
}
