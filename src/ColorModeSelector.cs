/*
 * Mirrors the cell color mode on a radio button while active and commits a changed choice on
 * deactivation; toggle 0 stands for color mode on and toggle 1 for off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorModeSelector : MonoBehaviour
{
    public UiRadioButton   itsRadioButton;

    private int  itsStartToggle;
    private int  itsCurrentToggle;

    private void Start()
    {
        itsRadioButton.Setup( this.SelectMode, itsCurrentToggle );
    }

    public void SetActive( bool theValue )
    {
        if ( theValue ){
            itsCurrentToggle = GameCellController.RefColorMode() ? 0 : 1;
            itsStartToggle   = itsCurrentToggle;
            itsRadioButton.SetSelectToggle( itsCurrentToggle );
        }else{
            // Skips the write when the choice is unchanged.
            if ( itsCurrentToggle != itsStartToggle ){
                GameCellController.ChangeColorMode( itsCurrentToggle == 0 );
            }
        }

        itsRadioButton.SetOperationAvail( theValue );
    }

    private void SelectMode( int theToggle )
    {
        itsCurrentToggle = theToggle;
    }
}
