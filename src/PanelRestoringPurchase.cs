/*
 * Startup check for the restore-in-progress panel. It needs a bistate panel and a PurchaseTimer on
 * its own object, plus links to the failed, success and story panels. A missing component returns
 * before the links are checked.
 */
using UnityEngine;

public class PanelRestoringPurchase : MonoBehaviour
{
	public PanelPurchaseFailed panelPurchaseFailed;
	public PanelPurchaseSuccess panelPurchaseSuccess;
	public PanelSubAreaStory panelSubAreaStory;
	private UIBistateInteractivePanel _panel;
	private PurchaseTimer _timer;

	void Start()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		_timer = GetComponent<PurchaseTimer>();

		if (!_panel || !_timer)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");

			return;
		}

		if (!panelPurchaseFailed || !panelPurchaseSuccess || !panelSubAreaStory)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			
			return;
		}
	}
}
