using UnityEngine;

public class DifferencesGameLogic : MiniGameLogic 
{
	public DifferenceSetScript differenceSetScript;
	public DifferencesFlash differencesFlash;
	// Use this for initialization
	protected override void Awake() 
	{
		base.Awake();
		if (!differencesFlash)
		{
			Debug.LogWarning(GetType().Name + " is missing one of its references.");
			return;
		}
		// Share this logic object with the difference flash to help it report incorrect attempts and the time the puzzle was
		// completed.
		differencesFlash.DifferencesGameLogic = this;
	}
	
	/// <summary>
	/// The flash starts only once the instructions panel is first dismissed, together with the
	/// timer the base class starts.
	/// </summary>
	protected override void InstructionsPanelDismissed()
	{
		base.InstructionsPanelDismissed();
		differencesFlash.StartFlash();
	}
	
	public override void Win()
	{
		base.Win();
	}
		
	public override void TimeIsUp()
	{
		base.TimeIsUp();
	}
	
	public override void ReactMenuButtonPressed()
	{
		base.ReactMenuButtonPressed();
		// The flash pauses and resumes with the menu, alongside the timer that the base class
		// pauses and resumes.
		differencesFlash.Pause();
	}
	
	public override void ReactHintButtonPressed()
	{
		base.ReactHintButtonPressed();
		differencesFlash.Flashback();
	}
	
	public override void ReactMenuDismissed()
	{
		base.ReactMenuDismissed();
		differencesFlash.Resume();
	}
	
	public void ReactFlashToPresent()
	{
		buttonHint.Activate();
	}
}
