using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a main button and turns it on and off as the game takes input.
/// </summary>
public class UiButtonSwitcher : MonoBehaviour
{
    public void SetInteractable( bool theValue )
    {
        this.GetComponent<Button>().interactable = theValue;
    }
}
