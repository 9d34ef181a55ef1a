/*
 * Wraps the exit confirmation panel: Reveal shows it, and No hides it again with no further
 * action.
 */
using UnityEngine;

public class PanelConfirmationMenuMiniGame : MonoBehaviour 
{
	private UIBistateInteractivePanel _panel;
	
	// Use this for initialization
	void Start () 
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning("PanelConfirmationMenuMiniGame does not have UIBistateInteractivePanel component.");
			return;
		}
	}
	
	public void Reveal()
	{
		_panel.Reveal();
	}
	
	public void No()
	{
		_panel.Hide();
	}
}
