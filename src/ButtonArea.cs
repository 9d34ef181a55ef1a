using UnityEngine;

// ButtonArea allows to click anywhere on screen and close a UIPanelTab's panel.
public class ButtonArea : MonoBehaviour 
{
    private UIPanelTab							_UIPanelTab;
	private UIBistateInteractivePanel			_panel;


	private void Start()
	{

		_UIPanelTab	= GetComponent<UIPanelTab>();
		if (!_UIPanelTab)
		{
			Debug.LogWarning ("ButtonArea not connected to UIPanelTab.");
			return;
		}

		_panel 		= (UIBistateInteractivePanel)_UIPanelTab.panel;
		if (!_panel)
		{
			Debug.LogWarning ("PanelArea not set in ButtonArea.");
			return;
		}

        // The listener is registered only after both lookups succeed, so it never runs with a null
        // tab or panel.
        UIManager.instance.AddMouseTouchPtrListener(ClickListener);	// Look for mouse clicks and taps.
	}


    void ClickListener(POINTER_INFO ptr)
    {       
        // Only a press that hit no UI object closes the panel, and only while it is IN.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && ptr.targetObj == null && _panel.State == UIBistateInteractivePanel.STATE.IN)
        {
            _panel.ToggleState();
            _UIPanelTab.SetState(_UIPanelTab.GetStateIndex("False"));
        }
    }
}
