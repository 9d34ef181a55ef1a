/*
 * Startup check only: it warns if the object lacks its bistate panel or the links to the restoring
 * and failed panels, and adds no behaviour of its own.
 */
using UnityEngine;

public class PanelPurchaseCancelled : MonoBehaviour
{
	public PanelRestoringPurchase panelRestoringPurchase;
	public PanelPurchaseFailed panelPurchaseFailed;
	
	private UIBistateInteractivePanel _panel;
	
	void Start()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		
		if (!_panel)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			
			return;
		}
		
		if (!panelRestoringPurchase || !panelPurchaseFailed)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			
			return;
		}
	}
}
