/*
 * Forwards context menu actions: revealing or hiding its own bistate panel, revealing the options
 * or backpack panels, and loading the scene named "MainMenu". Start only checks that the panel
 * component and both child panels exist.
 */
using UnityEngine;

public class PanelContextMenu : MonoBehaviour
{
	UIBistateInteractivePanel _panel;
	
	public UIBistateInteractivePanel panelMenuOptions;
	public UIBistateInteractivePanel panelBackpack;
	
	// Use this for initialization
	void Start ()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning(this.GetType().Name + " does not have UIBistateInteractivePanel component.");
			return;
		}
		
		if (!panelMenuOptions
			|| !panelBackpack)
		{
			Debug.LogWarning(this.GetType().Name + " is missing one of its required children");
			return;
		}
	}
	
	public void Reveal()
	{
		_panel.Reveal();
	}

	public void Continue()
	{
		_panel.Hide();
	}
	
	public void MainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	
	public void Options()
	{
		panelMenuOptions.Reveal();
	}
	
	public void Backpack()
	{
		panelBackpack.Reveal();
	}
}
