/*
 * Shows and hides one dialog panel, calling the prepare delegate before showing and the finish
 * then close delegates after hiding; both SetDelegate and SetCloseDelegate must have run before
 * the dialog is opened or closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    public GameObject  itsPanel;

    private System.Action  itsPrepareSignal;
    private System.Action  itsFinishSignal;
    private System.Action  itsCloseSignal;

    public void OpenDialog()
    {
        itsPrepareSignal();
        itsPanel.SetActive( true );
    }

    public void CloseDialog()
    {
        itsPanel.SetActive( false );
        itsFinishSignal();
        itsCloseSignal();
    }

    public void SetDelegate( System.Action thePrepareSignal, System.Action theFinishSignal )
    {
        itsPrepareSignal  = thePrepareSignal;
        itsFinishSignal  = theFinishSignal;
    }

    public void SetCloseDelegate( System.Action theCloseSignal )
    {
        itsCloseSignal  = theCloseSignal;
    }
}
