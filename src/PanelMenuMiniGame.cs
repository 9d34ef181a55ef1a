/*
 * Backs the in-game menu's buttons. Continue tells the game logic the menu is closed, which
 * resumes the timer, and then hides the menu. Exit, Options and Instructions reveal panels held by
 * the game logic, which is set in MiniGameLogic.Awake.
 */
using UnityEngine;

public class PanelMenuMiniGame : MonoBehaviour 
{
	private UIBistateInteractivePanel _panel;
	MiniGameLogic _miniGameLogic;
	
	public MiniGameLogic MiniGameLogic	// PanelMenu can make calls to the MiniGameLogic to control it.
	{
		set
		{
			_miniGameLogic = value;
		}
	}
	
	void Start () 
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning("PanelMenuMiniGame does not have UIBistateInteractivePanel component.");
			return;
		}
	}
	
	public void Continue()
	{
		_miniGameLogic.ReactMenuDismissed();
		_panel.Hide();
	}
	
	public void Exit()
	{
		_miniGameLogic.panelMenuConfirmation.Reveal();
	}
	
	public void Options()
	{
		_miniGameLogic.panelMenuOptions.Reveal();
	}
	
	public void Reveal()
	{
		_panel.Reveal();
	}
	
	public void Instructions()
	{
		_miniGameLogic.instructionsPanel.Reveal();
	}
}
