/*
 * Confirmation panel whose Yes action calls PlayerID.ResetPlayer and then hides the panel; Start
 * only fetches the panel component.
 */
using UnityEngine;

public class PanelResetConfirmation : MonoBehaviour
{
	UIBistateInteractivePanel _panel;
	
	// Use this for initialization
	void Start ()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning(this.GetType().Name + " does not have UIBistateInteractivePanel component.");
			return;
		}
	}
	
	public void Yes()
	{
		PlayerID.ResetPlayer();
		_panel.Hide();
	}
}
