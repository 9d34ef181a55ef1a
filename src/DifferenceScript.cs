/*
 * Marks a spot-the-difference button as found on its first press: the press plays the button's
 * sound and disables the button so it cannot be pressed again.
 */
using UnityEngine;

public class DifferenceScript : MonoBehaviour
{
	UIStateToggleBtn _differenceButton;
	
	// Use this for initialization
	void Start ()
	{
		_differenceButton = GetComponent<UIStateToggleBtn>();
		
		_differenceButton.AddInputDelegate(ButtonInputReaction);
	}
	
	void ButtonInputReaction(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			_differenceButton.soundToPlay.Play();
			
			_differenceButton.controlIsEnabled = false;
		}
	}
}
