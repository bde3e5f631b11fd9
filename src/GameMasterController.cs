/*
 * Sequences the app's opening and quitting, and blocks field input while a dialog is open. The
 * opening enables the field after 0.9 seconds and the click dispatcher and buttons 0.1 seconds
 * later. Quitting disables input first, disables the buttons a frame later, and quits after 0.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GameMasterController : MonoBehaviour
{
    public GameFieldController itsGameField ;

    public DialogManager    itsPrefsDialog ;
    public DialogManager    itsHelpDialog ;

    public UiButtonSwitcher itsPrefsButton;
    public UiButtonSwitcher itsHelpButton;
    public UiButtonSwitcher itsQuitButton;

    private void Start()
    {
        // Both dialogs share one close handler, which lifts the block set when either one opens.
        itsPrefsDialog.SetCloseDelegate( this.DialogClosed );
        itsHelpDialog.SetCloseDelegate( this.DialogClosed );

        this.StartCoroutine( "OpeningSequence" );
    }

    private IEnumerator OpeningSequence()
    {
        yield return new WaitForSeconds( 0.9f );

        itsGameField.SetActive( true );

        yield return new WaitForSeconds( 0.1f );

        this.GetComponent<MouseClickDispatcher>().SetActive( true );

        itsPrefsButton.SetInteractable( true );
        itsHelpButton.SetInteractable( true );
        itsQuitButton.SetInteractable( true );
    }

    public void CommandPrefs()
    {
        // Blocking stops key and sensor moves, while shuffle and reset still check only the active
        // and busy flags.
        itsGameField.SetBlock( true );
        itsPrefsDialog.OpenDialog();
    }

    public void CommandHelp()
    {
        itsGameField.SetBlock( true );
        itsHelpDialog.OpenDialog();
    }

    private void DialogClosed()
    {
        itsGameField.SetBlock( false );
    }

    public void CommandQuit()
    {
        this.GetComponent<MouseClickDispatcher>().SetActive( false );
        itsGameField.SetActive( false );

        this.StartCoroutine( "QuitSequence" );
    }

    private IEnumerator QuitSequence()
    {
        yield return null;

        itsPrefsButton.SetInteractable( false );
        itsHelpButton.SetInteractable( false );
        itsQuitButton.SetInteractable( false );

        yield return new WaitForSeconds( 0.5f );

        // Application.Quit has no effect in the editor, so a message is printed there instead.
        if ( Application.isEditor ){
            MonoBehaviour.print( "QUIT" );
        }else{
            Application.Quit();
        }
    }
}
