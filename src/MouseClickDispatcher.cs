/*
 * Each active frame, finds the MouseClickReceiver under the pointer with a 2D point raycast from
 * the main camera and drives it: enter and exit when the hit receiver changes, stay while it
 * remains, clicks with double-click detection, and hold while the pressed button stays down. The
 * receiver's target type goes, only on change, to the cursor manager and a callback.
 */
using UnityEngine;

public class MouseClickDispatcher : MonoBehaviour
{
	public bool isStayMessageEnable;
	public bool isHoldMessageEnable;

	public MouseCursorManager itsMouseCursorManager;

	/// <summary>
	/// Starts at −1 so the first reported type, even 0, counts as a change.
	/// </summary>
	private int itsTargetType = -1;

	private Camera itsCamera;

	private MouseClickReceiver itsCurrentReceiver;

	private Vector3 itsMousePosition = new Vector3(-1f, -1f, 0f);
	private float itsMouseTime;

	private int itsHoldButton = -1;
	private MouseClickReceiver itsHoldReceiver;

	private bool itsStayFlag;

	private readonly Rect itsUnitRect = new Rect(0f, 0f, 1f, 1f);
	private readonly Vector2 itsZeroVector = Vector2.zero;

	private bool isActive;
	private System.Action<int> itsTypeChangeSignal;

	void Awake()
	{
		itsTypeChangeSignal = DummyDelegate;
	}

	void Start()
	{
		itsCamera = Camera.main;
	}

	void Update()
	{
		if (isActive)
		{
			MouseClickReceiver receiver;
			RaycastHit2D cast;

			Vector3 pointer = Input.mousePosition;
			// Viewport coordinates outside 0 to 1 count as a miss without raycasting.
			if (itsUnitRect.Contains(itsCamera.ScreenToViewportPoint(pointer)))
			{
				// A zero direction makes the raycast test only the point itself.
				cast = Physics2D.Raycast(itsCamera.ScreenToWorldPoint(Input.mousePosition), itsZeroVector);
				if (cast.collider)
				{
					receiver = cast.collider.GetComponent<MouseClickReceiver>();
				}
				else
				{
					receiver = null;
				}
			}
			else
			{
				receiver = null;
			}

			if (receiver)
			{
				// Raycast に成功し Receiver が見つかった場合
				if (itsCurrentReceiver)
				{
					// まだ Dispatcher が動いている Receiver が残っている場合
					if (receiver != itsCurrentReceiver)
					{
						// 異なる Receiver の場合
						itsCurrentReceiver.MouseOut();
						itsCurrentReceiver = receiver;
						SetTargetType(itsCurrentReceiver.MouseIn());
						itsStayFlag = false;
					}
					else
					{
						// 同じ Receiver の場合
						if (isStayMessageEnable)
						{
							itsCurrentReceiver.MouseOver();
						}
					}
				}
				else
				{
					// Dispatcher に前回の Receiver がもう無い場合
					itsCurrentReceiver = receiver;
					SetTargetType(itsCurrentReceiver.MouseIn());
					itsStayFlag = false;
				}

				int button;

				// Find click
				if (Input.GetMouseButtonDown(0))
				{
					button = 0;
				}
				else if (Input.GetMouseButtonDown(1))
				{
					button = 1;
				}
				else
				{
					button = -1;
				}

				if (0 <= button)
				{
					float now = Time.time;

					// A click becomes a double click (10 or 11) when it follows the previous one
					// on the same receiver within 0.5 s and under 3 pixels away; leaving the
					// receiver clears itsStayFlag. Clicks at 2.0 s and 2.3 s, 1 pixel apart, give
					// 0 then 10.
					if ((now < itsMouseTime + 0.5f) && itsStayFlag)
					{
						if ((pointer - itsMousePosition).magnitude < 3f)
						{
							button += 10;
						}
					}

					receiver.MouseButton(button);

					itsMousePosition = pointer;
					itsMouseTime = now;
					itsStayFlag = true;

					// Send MouseHold message

					itsHoldButton = button;
					itsHoldReceiver = receiver;
				}
				else if (0 <= itsHoldButton)
				{
					// Hold goes to the receiver where the press began, even after the pointer
					// leaves it; % 10 turns a double-click code such as 11 back into mouse button
					// 1.
					if (Input.GetMouseButton(itsHoldButton % 10))
					{
						if (isHoldMessageEnable)
						{
							itsHoldReceiver.MouseHold(itsHoldButton);
						}
					}
					else
					{
						itsHoldButton = -1;
						itsHoldReceiver = null;
					}
				}
				// Re-read each frame so a type changed on the hovered receiver reaches the cursor.
				SetTargetType(itsCurrentReceiver.RefTargetType());
			}
			else
			{
				// 空振り
				if (itsCurrentReceiver)
				{
					itsCurrentReceiver.MouseOut();
					SetTargetType(0);
					itsCurrentReceiver = null;
					itsStayFlag = false;
				}

				if (0 <= itsHoldButton)
				{
					if (Input.GetMouseButton(itsHoldButton % 10))
					{
						if (isHoldMessageEnable)
						{
							itsHoldReceiver.MouseHold(itsHoldButton);
						}
					}
					else
					{
						itsHoldButton = -1;
						itsHoldReceiver = null;
					}
				}
			}
		}
		else
		{
			if (itsCurrentReceiver)
			{
				itsCurrentReceiver.MouseOut();
				SetTargetType(0);
				itsCurrentReceiver = null;
			}
		}
	}

	private void SetTargetType(int theType)
	{
		if (theType != itsTargetType)
		{
			itsTargetType = theType;

			itsMouseCursorManager?.
				SetCursor(itsTargetType);

			itsTypeChangeSignal(itsTargetType);
		}
  }

  /// <summary>
  /// Default callback, so itsTypeChangeSignal can be called without a null check.
  /// </summary>
  private void DummyDelegate(int theType) { }

  public void SetTypeChangeDelegate(System.Action<int> theDelegate)
	{
		itsTypeChangeSignal = theDelegate;
	}

	public void SetActive(bool theValue)
	{
		isActive = theValue;
	}
}
