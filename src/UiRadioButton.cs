using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The toggles under this object act as radio buttons; toggle index is their order. It works
/// before its panel is first shown, so it looks up its toggles in Setup, not in Awake.
/// </summary>
public class UiRadioButton : MonoBehaviour
{
    private Toggle[]            itsToggles;
    private System.Action<int>  itsSelectSignal;

    public void Setup( System.Action<int> theSelectSignal, int theToggle )
    {
        itsSelectSignal = theSelectSignal;
        itsToggles      = this.GetComponentsInChildren<Toggle>( true );

        for ( int i = 0; i < itsToggles.Length; ++i ){
            int theIndex = i;
            itsToggles[i].onValueChanged.AddListener( theValue => this.ToggleChanged( theIndex, theValue ) );
        }

        this.SetSelectToggle( theToggle );
    }

    public void SetSelectToggle( int theToggle )
    {
        for ( int i = 0; i < itsToggles.Length; ++i ){
            itsToggles[i].SetIsOnWithoutNotify( i == theToggle );
        }
    }

    public void SetOperationAvail( bool theValue )
    {
        foreach ( Toggle theToggle in itsToggles ){
            theToggle.interactable = theValue;
        }
    }

    private void ToggleChanged( int theToggle, bool theValue )
    {
        // A click on the selected toggle turns it off; it is put back, since one stays selected.
        this.SetSelectToggle( theToggle );

        if ( theValue ){
            itsSelectSignal( theToggle );
        }
    }
}
