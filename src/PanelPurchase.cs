/*
 * Checks that the purchase panel has its bistate panel component and its links to the other
 * purchase panels. Then it reveals the sub-area story the first time the current scene is entered;
 * a missing piece logs a warning and skips this.
 */
using UnityEngine;

public class PanelPurchase : MonoBehaviour
{
	public PanelProcessingPurchase panelProcessingPurchase;
	public PanelRestoringPurchase panelRestoringPurchase;
	public PanelPurchaseFailed panelPurchaseFailed;
	public UIBistateInteractivePanel panelPurchaseInputBlock;
	public PanelSubAreaStory panelSubAreaStory;
	public string textInternetUnavailable;

	private UIBistateInteractivePanel _panel;

	void Start()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();

		if (!_panel)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			
			return;
		}
		
		if (!panelProcessingPurchase || !panelRestoringPurchase || !panelPurchaseFailed || !panelSubAreaStory || !panelPurchaseInputBlock)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			
			return;
		}

		CheckVisited();
	}

	private void CheckVisited()
	{
		string subAreaName = SceneManager.CurrentSubAreaName(); 
		// True when no visited key exists yet or it holds 0. The flag is then saved as 1, so the
		// story shows once until visits are cleared.
		if (!PlayerID.HasVisited(subAreaName) || !PlayerID.WasVisited(subAreaName))
		{
			panelSubAreaStory.Reveal();
			PlayerID.SetVisited(subAreaName, true);
		}
	}
}
