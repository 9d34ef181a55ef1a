/*
 * Lets the player keep the hidden-items panel open: a press on the panel asks the game logic to
 * restart its hide countdown, and the logic calls Hide when that countdown ends.
 */
using UnityEngine;

public class HiddenItemsPanel : MonoBehaviour 
{
	UIBistateInteractivePanel _panel;
	CameraResolutionAdapterScript _cameraResolutionAdapter;
	HiddenItemsGameLogic _gameLogic;
	
	public HiddenItemsGameLogic GameLogic
	{
		set
		{
			_gameLogic = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// The game logic is assigned in HiddenItemsGameLogic.Awake, and scene objects get Awake
		// before Start; without it the panel never registers its input handler.
		if (!_gameLogic)
		{
			Debug.LogWarning(GetType().Name + " was not associated with an object");
			return;
		}
	
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			return;
		}
		
		_cameraResolutionAdapter = Camera.main.gameObject.GetComponent<CameraResolutionAdapterScript>();
		if (!_cameraResolutionAdapter)
		{
			Debug.LogWarning("The Camera is missing a component.");
			return;
		}
		// Assign input receiver to the panel
		_panel.AddInputDelegate(PanelInputReaction);
	}
	
	void PanelInputReaction(ref POINTER_INFO ptr) 
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) 
		{
			_gameLogic.DelayedHidePanel();
		}
	}

	public void Hide()
	{
		_panel.Hide();
	}
}
