using UnityEngine;

/// <summary>
/// A pair variant that also plays a highlight animation when the pair is matched.
/// </summary>
public class MemoryButtonPairShowScript : MemoryButtonPairScript 
{
	const string HIGHLIGHT_ON_ANIMATION = "On";
	PackedSprite _highlight;
	
	// Use this for initialization
	override protected void Start()
	{
		base.Start();
		PackedSprite[] sprites = GetComponentsInChildren<PackedSprite>();
		// Exactly one PackedSprite child is expected, and it is taken as the highlight.
		if (1 != sprites.Length)
		{
			Debug.LogError(GetType().Name + " too many components in children.");
		}
		_highlight = sprites[0];
	}
	
	/// <summary>
	/// This repeats the base pairing rule and adds the highlight, so changes to the base rule must
	/// be copied here.
	/// </summary>
	override protected void IncrementNumberButtonsOn(UIStateToggleBtn buttonInteracted)
	{
		if (!_buttons[0].controlIsEnabled && !_buttons[1].controlIsEnabled && !_isPaired)
		{
			// CheckWin requires both buttons to be off. When this occurs, set button paired marker.
			_memoryButtonSetScript.IncrementNumberButtonsPaired();
			_memoryButtonSetScript.IncrementNumberButtonsPaired();
			_isPaired = true;
			_highlight.PlayAnim(HIGHLIGHT_ON_ANIMATION);
		}
		// Inform set of the paired its parent is not required to set the pair to paired or to check
		// the win condition.
		_memoryButtonSetScript.IncrementNumberButtonsOn(buttonInteracted);
	}
}
