/*
 * Runs the hidden-items mini game on top of the shared mini-game flow, where numItens counts the
 * items still to find and reaching zero calls Win. objects and spark are parallel arrays, so a
 * hint sparks the emitter at the same index as the first inactive object. A TimerSimple on the
 * same object hides the items panel when it runs out. The timer first starts when the instructions
 * are dismissed, each find or panel press restarts it, and the menu pauses and resumes it.
 */
using UnityEngine;
using System.Collections;

public class HiddenItemsGameLogic : MiniGameLogic 
{
	public GameObject [] objects;
	public ParticleEmitter[] spark;
	public int numItens;
	private TimerSimple _hidePanelTimer;

	public HiddenItemsPanel hiddenItemsPanel;
	
	public float hintSparkDuration = .2f;
	float _initialHidePanelDelaySeconds = 2.5f;
	float _hidePanelDelaySeconds = 2.5f;
	
	protected override void Awake()
	{
		base.Awake();
		if (!hiddenItemsPanel)
		{
			Debug.LogWarning("Undefined hiddenItemsPanel in HiddenItemsGameLogic.");
			return;
		}
		
		_hidePanelTimer = GetComponent<TimerSimple>();
		if (!_hidePanelTimer)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			return;
		}
		
		_hidePanelTimer.CountDownSeconds = _initialHidePanelDelaySeconds;
		_hidePanelTimer.SetTimeIsUpDelegate(HidePanel);
		
		hiddenItemsPanel.GameLogic = this;
	}
	
	protected override void InstructionsPanelDismissed()
	{
		base.InstructionsPanelDismissed();
		_hidePanelTimer.RestartTimer();
	}

	// call with the hint spot
	public void Hint()
	{
		if(numItens > 0)
		{
			for(int i = 0; i < objects.Length; i++)
			{
				if(objects[i].active == false)
				{
					// Switching emit off first restarts an emitter that is still sparking from an
					// earlier hint.
					if(spark[i].emit == true)
						spark[i].emit = false;
					spark[i].emit = true;
				
					StartCoroutine(EndSpark(hintSparkDuration, i));	// stop spark after wait time
					break;
				}
			}
		}
	}

	public void AchouItem()
	{
		// A find resets the consecutive-miss count that ReactMiss uses for its time penalty.
		_missCounter = 0;
		if(numItens > 0)
		{
			numItens--;	// reduce number of items
			if(numItens == 0)
				Win();
		}
		DelayedHidePanel();
	}
	
	IEnumerator EndSpark(float waitTime, int i)
	{
		yield return new WaitForSeconds(waitTime);
		spark[i].emit = false;
	}
	
	public void DelayedHidePanel()
	{
		_hidePanelTimer.Stop();
		_hidePanelTimer.CountDownSeconds = _hidePanelDelaySeconds;
		_hidePanelTimer.RestartTimer();
	}
	
	void HidePanel()
	{
		hiddenItemsPanel.Hide();
	}
	
	public override void ReactMenuButtonPressed()
	{
		base.ReactMenuButtonPressed();
		_hidePanelTimer.Pause();
	}
	
	public override void ReactMenuDismissed()
	{
		base.ReactMenuDismissed();
		_hidePanelTimer.Resume();
	}
}
