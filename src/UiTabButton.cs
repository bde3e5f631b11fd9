using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the page of the help panel's page buttons: PageButtonN gives N - 1.
/// </summary>
public class UiTabButton : MonoBehaviour
{
	private System.Action<int> itsPageSignal;

	private void Awake()
	{
		Transform panelTr = transform.Find("HelpPanel");

		for (int i = 0; i < 4; i++)
		{
			int page = i;
			panelTr.Find("PageButton" + (i + 1)).GetComponent<Button>()
				.onClick.AddListener(() => itsPageSignal(page));
		}
	}

	public void SetDelegate(System.Action<int> thePageSignal)
	{
		itsPageSignal = thePageSignal;
	}
}
