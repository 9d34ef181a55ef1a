using UnityEngine;

/// <summary>
/// Two toggle buttons that form one matching pair. A matched pair is reported to the parent set.
/// </summary>
public class MemoryButtonPairScript : MonoBehaviour 
{
	protected UIStateToggleBtn[] _buttons;
	public UIStateToggleBtn[] Buttons
	{
		get{return _buttons;}
		set{_buttons = value;}
	}
	protected bool _isPaired;
	protected MemoryButtonSetScript _memoryButtonSetScript;
	public MemoryButtonSetScript MemoryButtonSetScript
	{
		set{_memoryButtonSetScript = value;}
	}
	
	void Awake()
	{	
		_buttons = GetComponentsInChildren<UIStateToggleBtn>();
		// Exactly two child buttons are expected, because the rest of this class indexes only [0]
		// and [1].
		if (2 != _buttons.Length)
			Debug.LogError("MemoryButtonPair must have two children with UIStateToggleBtn");
	}
	
	// Use this for initialization
	virtual protected void Start() 
	{
		// MemoryButtonSetScript.Awake sets this link. A pair outside a set only logs an error
		// here.
		if (!_memoryButtonSetScript)
			Debug.LogError("MemoryButtonPair was not defined as child of a MemoryButtonSet.");
		_buttons[0].AddInputDelegate(ButtonInputReaction);
		_buttons[1].AddInputDelegate(ButtonInputReaction);
	}
	
	void ButtonInputReaction(ref POINTER_INFO ptr) 
	{
		// Check that the target allows interaction && that the player cannot have more than 2 buttons on, Memory-tile style.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS 
		&& _memoryButtonSetScript.GetTotalNumberButtonsOnNotPaired() != 2 
		&& _memoryButtonSetScript.IsEnabled()) 
		{
			UIStateToggleBtn targetButton = (UIStateToggleBtn)ptr.targetObj;
			targetButton.soundToPlay.Play();
			targetButton.controlIsEnabled = false;
			IncrementNumberButtonsOn(targetButton);
		}
		else
		{
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
		}
	}
	
	virtual protected void IncrementNumberButtonsOn(UIStateToggleBtn buttonInteracted)
	{
		// When both buttons are disabled, both are showing, so the pair is matched. _isPaired
		// keeps it from being counted twice.
		if (!_buttons[0].controlIsEnabled && !_buttons[1].controlIsEnabled && !_isPaired)
		{
			// CheckWin requires both buttons to be off. When this occurs, set button paired marker.
			_memoryButtonSetScript.IncrementNumberButtonsPaired();
			// There are two calls because the set counts paired buttons, not pairs.
			_memoryButtonSetScript.IncrementNumberButtonsPaired();
			_isPaired = true;
		}
		// Inform set of the paired its parent is not required to set the pair to paired or to check
		// the win condition.
		_memoryButtonSetScript.IncrementNumberButtonsOn(buttonInteracted);
	}
}
