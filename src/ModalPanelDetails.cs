using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Title, background and tap callback for one button of the modal panel.
/// </summary>
public class EventButtonDetails
{
    /// <summary>
    /// Title of the button that we will set
    /// </summary>
    public string buttonTitle;

    /// <summary>
    /// Background sprite of the button that we will set
    /// </summary>
    public Sprite buttonBackground;

    /// <summary>
    /// Action that will be called when the button is tapped
    /// </summary>
    public UnityAction unityAction;
}

/// <summary>
/// Options that describe one modal panel. Fields left null or false are taken as not wanted.
/// </summary>
public class ModalPanelDetails
{
    // This class is the one who decide which options should ModalPanel show

    /// <summary>
    /// The title that becomes which the user want to header the panel with
    /// </summary>
    public string title;

    /// <summary>
    /// Option to set the question title
    /// </summary>
    public string question;

    /// <summary>
    /// Option to align the question text
    /// </summary>
    public TextAnchor alinhamentoQuestion = TextAnchor.MiddleCenter;

    /// <summary>
    /// If the user wants to have an icon over the panel to indicate
    /// the state of the panel to the user,here can set it and 
    /// if the icon is null we will appear nothing
    /// </summary>
    public Sprite iconImage;

    /// <summary>
    /// If the user wants to have an icon over the panel to indicate
    /// the state of the panel to the user,here can set it and 
    /// if the icon is null we will appear nothing
    /// </summary>
    public Sprite iconImage2;
    
    /// <summary>
    /// If the user wants to change the background image of the panel
    /// to match with a theme from their game they can do it here
    /// </summary>
    public Sprite panelBackgroundImage;

    /// <summary>
    /// Details for the first button
    /// </summary>
    public EventButtonDetails button1Details;

    /// <summary>
    /// Details for the second button
    /// </summary>
    public EventButtonDetails button2Details;
    
    /// <summary>
    /// Details for the third button
    /// </summary>
    public EventButtonDetails button3Details;

    /// <summary>
    /// If we want to set the quit button of this panel
    /// </summary>
    public bool buttonQuit;
}
