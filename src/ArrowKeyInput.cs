/*
 * Polls four directional buttons each frame and passes each newly pressed one to a callback as 0
 * Up, 1 Right, 2 Down or 3 Left, starting only after SetDelegate.
 */
using UnityEngine;

public class ArrowKeyInput : MonoBehaviour
{
	private bool itsActiveFlag;
	private System.Action<int> itsArrowKeySignal;

	private void Update()
	{
		if (!itsActiveFlag) return;
		// While "void" is held, no presses are reported.
		if (Input.GetButton("void")) return;
		if (Input.GetButtonDown("Up"))
		{
			itsArrowKeySignal(0);
		}

		if (Input.GetButtonDown("Right"))
		{
			itsArrowKeySignal(1);
		}

		if (Input.GetButtonDown("Down"))
		{
			itsArrowKeySignal(2);
		}

		if (Input.GetButtonDown("Left"))
		{
			itsArrowKeySignal(3);
		}
	}

	public void SetDelegate(System.Action<int> theArrowKeySignal)
	{
		itsArrowKeySignal = theArrowKeySignal;
		itsActiveFlag = true;
	}
}
