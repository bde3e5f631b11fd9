/*
 * Turns a left-button drag that starts on this object into one direction index, sent once the
 * pointer has moved more than itsSensitivity pixels; releasing earlier sends nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrictionSensor : MonoBehaviour
{
  public int itsOffset = -45;
  public int itsRange = 4;
  public float itsSensitivity = 8.0f;

  private bool itsActiveFlag;
  private System.Action<int> itsMoveSignal;

  private void Start()
  {
    GetComponent<MouseClickReceiver>()
      .SetDelegate(MouseClicked, null, null, null);
  }

  private void MouseClicked(int theButton)
  {
    if (itsActiveFlag && theButton == 0)
    {
      StartCoroutine("TrackMouse");
    }
  }

  private IEnumerator TrackMouse()
  {
    Vector3 startPosition = Input.mousePosition;
    Vector3 depart;
    int angle;

    while (Input.GetMouseButton(0))
    {
      depart = Input.mousePosition - startPosition;
      if (itsSensitivity < depart.magnitude)
      {
        // Atan2(x, y) measures clockwise from up; subtracting the offset and adding 1080 keeps the
        // value positive before % 360. With offset −45 and range 4: up 45 → 0, right 135 → 1, down
        // 225 → 2, left 315 → 3.
        angle = Mathf.RoundToInt(
          Mathf.Atan2(depart.x, depart.y) * Mathf.Rad2Deg - itsOffset + 1080) % 360;
        itsMoveSignal(angle * itsRange / 360);
        break;
      }
      yield return null;
    }
    yield break;
  }

  public void SetDelegate(System.Action<int> theMoveSignal)
  {
    itsMoveSignal = theMoveSignal;
    itsActiveFlag = true;
  }
}
