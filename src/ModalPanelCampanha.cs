/*
 * Shows a second dialog type that adds a price text. ModalPanelDetailsCampanha and
 * EventButtonDetailsCampanha carry the content, and NewChoice copies it onto inspector-assigned UI
 * parts: it hides the three buttons and the icon, fills title, question and price, then activates
 * only the icon and buttons the details provide. Each shown button's listeners are replaced by the
 * caller's action, ClosePanel and GameController's button sound, in that order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One button's label, optional background sprite and click action.
/// </summary>
public class EventButtonDetailsCampanha
{
	public string buttonTitle;
	public Sprite buttonBackground;
	public UnityAction unityAction;
}

/// <summary>
/// A null button entry leaves that button hidden; buttonQuit decides whether the quit button shows,
/// and preco is written to the price text as given.
/// </summary>
public class ModalPanelDetailsCampanha
{
	public string title;
	public string question;
	public Sprite iconImage;
	public Sprite panelBackgroundImage;
	public EventButtonDetailsCampanha button1Details;
	public EventButtonDetailsCampanha button2Details;
	public EventButtonDetailsCampanha button3Details;
	public bool buttonQuit;
	public string preco;
}

public class ModalPanelCampanha : MonoBehaviour
{

	public Text title;
	public Text question;
	public Image iconImage;
	public Button button1;
	public Button button2;
	public Button button3;

	public Text btnText1;
	public Text btnText2;

	public Text preco;

	public Button buttonQuit;

	public GameObject modalPanelObject;
	static ModalPanelCampanha modalPanel;


	/// <summary>
	/// Searches the scene only while the cached reference is missing or destroyed; logs an error
	/// and returns null if none exists.
	/// </summary>
	public static ModalPanelCampanha Instance ()
	{
		if (!modalPanel) {
			modalPanel = FindObjectOfType (typeof(ModalPanelCampanha)) as ModalPanelCampanha;
			if (!modalPanel)
				Debug.LogError ("There needs to be one active ModalPanelCampanha script on a GameObject in your scene");
		}

		return modalPanel;
	}


	public void NewChoice (ModalPanelDetailsCampanha details)
	{
		modalPanelObject.SetActive (true);
		button1.gameObject.SetActive (false);
		button2.gameObject.SetActive (false);
		button3.gameObject.SetActive (false);
		iconImage.gameObject.SetActive(false);

		title.text = details.title;
		question.text = details.question;

		preco.text = details.preco;

		if (details.iconImage) {
			iconImage.sprite = details.iconImage;
			iconImage.gameObject.SetActive (true);
		}
		
		if (details.button1Details != null) {
			if (details.button1Details.buttonBackground) {
				button1.image.sprite = details.button1Details.buttonBackground;
			}
			// Listeners are rebuilt on every call, so a RemoveCloseButton call only lasts until
			// the next NewChoice.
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
			button3.onClick.AddListener (GameController.Instance().tocarSomBotao);
			button3.gameObject.SetActive (true);
		}
		
		if (details.buttonQuit) {
			buttonQuit.gameObject.SetActive (true);
		} else {
			buttonQuit.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Call after NewChoice to keep the panel open when button 1 is clicked; its action and sound
	/// still run.
	/// </summary>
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
}
