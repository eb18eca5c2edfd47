/*
 * Opens the shared ModalPanel with a test title, question, icon and two buttons whose actions do
 * nothing, so a click only closes the panel and plays GameController's button sound. The panel
 * reference is fetched once in Awake and reused on every call to testModalPanel; no button titles
 * are set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TestModalPanel : MonoBehaviour {

	public Sprite modalIcon;
	public Sprite leftButtonIcon;
	public Sprite rightButtonIcon;

	ModalPanel modalPanel;
	UnityAction leftAction;
	UnityAction rightAction;

	void Awake()
	{
		modalPanel = ModalPanel.Instance ();
		leftAction = new UnityAction (answerLeft);
		rightAction = new UnityAction (answerRight);
	}

	public void testModalPanel(){
		
		ModalPanelDetails details = new ModalPanelDetails ();
		details.title = "Test Modal";
		details.question= "Esta funcionando o modal Panel?";
		details.iconImage = modalIcon;

		details.button1Details = new EventButtonDetails ();
		details.button1Details.unityAction = leftAction;
		details.button1Details.buttonBackground = leftButtonIcon;

		details.button2Details = new EventButtonDetails ();
		details.button2Details.unityAction= rightAction;
		details.button2Details.buttonBackground = rightButtonIcon;

		modalPanel.NewChoice (details);		
	}


    private void answerLeft()
    {
    }

    private void answerRight()
    {
        
    }
}
