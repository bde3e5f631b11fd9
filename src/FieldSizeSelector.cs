/*
 * Mirrors the field size on a radio button while active and applies a changed size to the field
 * when deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldSizeSelector : MonoBehaviour
{
    public GameFieldController itsGameField;
    public UiRadioButton       itsRadioButton;

    private int  itsStartToggle;
    private int  itsCurrentToggle;

    private void Start()
    {
        itsRadioButton.Setup( this.SelectSize, itsCurrentToggle );
    }

    public void SetActive( bool theValue )
    {
        if ( theValue ){
            // Sizes 3 to 7 map to toggles 0 to 4, e.g. size 4 is toggle 1; the write-back adds 3
            // again.
            itsCurrentToggle = itsGameField.RefFieldSize() - 3;
            itsStartToggle  = itsCurrentToggle;
            itsRadioButton.SetSelectToggle( itsCurrentToggle );
        }else{
            if ( itsCurrentToggle != itsStartToggle ){
                itsGameField.ChangeFieldSize( itsCurrentToggle + 3 );
            }
        }

        itsRadioButton.SetOperationAvail( theValue );
    }

    private void SelectSize( int theToggle )
    {
        itsCurrentToggle = theToggle;
    }

}
