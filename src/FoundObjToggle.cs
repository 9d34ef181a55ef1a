/*
 * Handles a tap on one hidden item: the press plays the button's sound, moves the highlight onto
 * the found object, reveals the panel, swaps the lost object for the found one and reports the
 * find to the game logic.
 */
using UnityEngine;

public class FoundObjToggle : MonoBehaviour 
{
	public UIStateToggleBtn button;
	public GameObject found_object;
	public GameObject lost_object;
	public UIBistateInteractivePanel panel;
	public GameObject highlight;
	public HiddenItemsGameLogic logic;

	
	float _startTime;
	float _timeleft;

	void Start () 
	{
		if (!logic || !button || !lost_object || !panel || !highlight || !found_object)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			return;
		}
		button.AddInputDelegate(Achou);
		highlight.active = false;
	}
	
	public void Achou(ref POINTER_INFO ptr) 
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) 
		{
			button.soundToPlay.Play();
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
			// Disabling the button keeps a second press from counting the same item twice.
			button.controlIsEnabled = false;
			highlight.transform.position = found_object.transform.position;
			highlight.active = true;
			panel.Reveal();
			found_object.active = true;
			lost_object.active = false;
			logic.AchouItem();
		}
	}
}
