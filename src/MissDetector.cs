/*
 * Shows a miss marker where the player presses on this button, and hides it again when the press
 * is released, tapped or turned into a drag.
 */
using UnityEngine;

public class MissDetector : MonoBehaviour 
{
	private const string MISS_PREFAB_NAME = "miss";
	
	private UIButton _inputDetector;

	public int positionZMiss;
	public PackedSprite missSprite;

	// Use this for initialization
	void Start () 
	{
		_inputDetector = GetComponent<UIButton>();
		if (!_inputDetector)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			return;
		}
		if (!missSprite)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			return;
		}
		
		_inputDetector.AddInputDelegate(ButtonInputReaction);
	}
	
	void ButtonInputReaction(ref POINTER_INFO ptr) 
	{
		if (POINTER_INFO.INPUT_EVENT.PRESS == ptr.evt) 
		{
			missSprite.Hide(false);
			// The marker takes the pointer ray's x and y but a fixed z from positionZMiss, so its
			// depth stays the same wherever the ray starts.
			missSprite.transform.position = new Vector3(ptr.ray.origin.x, ptr.ray.origin.y, positionZMiss);
		}
		else if (POINTER_INFO.INPUT_EVENT.RELEASE_OFF == ptr.evt
			|| POINTER_INFO.INPUT_EVENT.RELEASE == ptr.evt
			|| POINTER_INFO.INPUT_EVENT.TAP == ptr.evt
			|| POINTER_INFO.INPUT_EVENT.DRAG == ptr.evt)
		{
			missSprite.Hide(true);
		}
	}
}
