/*
 * Relays mouse events from MouseClickDispatcher to its own GameObject, through delegates after
 * SetDelegate or otherwise by SendMessage with MouseClick, MouseStay, MouseEnter, MouseExit and
 * MouseHold. The enable flags gate each event, and MouseIn and MouseOver return itsTargetType to
 * the dispatcher.
 */
using UnityEngine;

public class MouseClickReceiver : MonoBehaviour
{
	public bool isEnterMessageEnable;
	public bool isStayMessageEnable;
	public bool isRightClickEnable;
	public bool isHoldMessageEnable;

	/// <summary>
	/// Passed by the dispatcher to the cursor manager; the dispatcher sends 0 when nothing is
	/// hovered.
	/// </summary>
	public int itsTargetType;

	private System.Action<int> itsMouseClickSignal;
	private System.Action itsMouseStaySignal;
	private System.Action<bool> itsMouseEnterSignal;
	private System.Action<int> itsMouseHoldSignal;
	private bool isUseDelegate;

	public void SetDelegate(
		System.Action<int> theMouseClickSignal,
		System.Action theMouseStaySignal,
		System.Action<bool> theMouseEnterSignal,
		System.Action<int> theMouseHoldSignal
		)
	{
		if (theMouseClickSignal == null)
		{
			itsMouseClickSignal = DummyAction;
		}
		else
		{
			itsMouseClickSignal = theMouseClickSignal;
		}

		// A missing delegate turns its flag off so the null field is never called; a flag already
		// false stays false even when a delegate is given.
		if (theMouseStaySignal == null)
		{
			isStayMessageEnable = false;
		}
		else
		{
			itsMouseStaySignal = theMouseStaySignal;
		}

		if (theMouseEnterSignal == null)
		{
			isEnterMessageEnable = false;
		}
		else
		{
			itsMouseEnterSignal = theMouseEnterSignal;
		}

		if (theMouseHoldSignal == null)
		{
			isHoldMessageEnable = false;
		}
		else
		{
			itsMouseHoldSignal = theMouseHoldSignal;
		}

		isUseDelegate = true;
	}

	public void MouseButton(int theButton)
	{
		// 0 and 10 are left single and double clicks; any other code, such as 1 or 11, passes only
		// with isRightClickEnable.
		switch (theButton)
		{
			case 0:
			case 10:
				break;

			default:
				if (!isRightClickEnable) return;
				break;
		}

		if (isUseDelegate)
		{
			itsMouseClickSignal(theButton);
		}
		else
		{
			SendMessage("MouseClick", theButton, SendMessageOptions.DontRequireReceiver);
		}
	}

	public int MouseOver()
	{
		if (isStayMessageEnable)
		{
			if (isUseDelegate)
			{
				itsMouseStaySignal();
			}
			else
			{
				SendMessage("MouseStay", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}

	public int MouseIn()
	{
		if (isEnterMessageEnable)
		{
			if (isUseDelegate)
			{
				itsMouseEnterSignal(true);
			}
			else
			{
				SendMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}

	public void MouseOut()
	{
		// Shares the enter flag with MouseIn; in delegate mode the same callback receives false.
		if (isEnterMessageEnable)
		{
			if (isUseDelegate)
			{
				itsMouseEnterSignal(false);
			}
			else
			{
				SendMessage("MouseExit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void MouseHold(int theButton)
	{
		if (isHoldMessageEnable)
		{
			if (isUseDelegate)
			{
				itsMouseHoldSignal(theButton);
			}
			else
			{
				SendMessage("MouseHold", theButton, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public int RefTargetType()
	{
		return itsTargetType;
	}

	private void DummyAction(int theValue) { }
}
