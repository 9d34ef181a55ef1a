/*
 * Chooses which difference buttons are live in a round and counts finds until the round is won.
 * Awake shuffles the child toggle buttons, gives the first numberDifferencesToBeFound a press
 * handler and hides the rest. Start shows the starting count; each press then updates
 * differencesCounter and calls differencesGameLogic.Win on the last find. HideDifferences and
 * UnHideDifferences toggle the state of live buttons that are still enabled.
 */
using UnityEngine;

public class DifferenceSetScript : MonoBehaviour
{
	public int numberDifferencesToBeFound;
	public DifferencesGameLogic differencesGameLogic;
	public DifferencesCounter differencesCounter;
	
	int _numberDifferencesFound;
	UIStateToggleBtn[] _differenceButtons;

	void Awake()
	{	
		_differenceButtons = GetComponentsInChildren<UIStateToggleBtn>();
		// Caps the target at the number of buttons present, so 8 wanted with 6 children becomes 6.
		if (numberDifferencesToBeFound > _differenceButtons.Length)
		{
			Debug.LogWarning(this.GetType().Name + " not enough difference buttons.");
			numberDifferencesToBeFound = _differenceButtons.Length;
		}
		ShuffleDifferences();
		// Shared by both loops: the first stops at the target and the second carries on from
		// there. With 7 buttons and 5 to find, indices 0 to 4 become live and 5 to 6 are hidden.
		uint differenceButtonNumber = 0;
		for (; differenceButtonNumber<numberDifferencesToBeFound; differenceButtonNumber++)
		{
			_differenceButtons[differenceButtonNumber].AddInputDelegate(DifferenceReceivedInput);
		}
		for (; differenceButtonNumber<_differenceButtons.Length; differenceButtonNumber++)
		{
			_differenceButtons[differenceButtonNumber].Hide(true);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if (!differencesCounter)
		{
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");
			return;
		}

		// Shows the count before any find, as in "0/5".
		differencesCounter.SetDifferences(_numberDifferencesFound, numberDifferencesToBeFound);
	}

	void ShuffleDifferences()
	{
		System.Random rand = new System.Random();
		// Fisher–Yates shuffle: each position, starting from the end, swaps with a random index
		// from 0 up to itself, so every ordering is equally likely.
		for (int i=_differenceButtons.Length - 1; i>0; i--)
		{
	        int r = rand.Next(i + 1);
	        UIStateToggleBtn temp = _differenceButtons[r];
	        _differenceButtons[r] = _differenceButtons[i];
	        _differenceButtons[i] = temp;
		}
	}
	
	void DifferenceReceivedInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ReactDifferenceFound();
		}
	}

	void ReactDifferenceFound()
	{
		_numberDifferencesFound++;
		differencesCounter.SetDifferences(_numberDifferencesFound, numberDifferencesToBeFound);

		// Equality triggers Win as the count reaches the target.
		if (_numberDifferencesFound == numberDifferencesToBeFound)
		{
			differencesGameLogic.Win();
		}
	}
	
	public void HideDifferences()
	{
		for (uint differenceButtonNumber=0; differenceButtonNumber<numberDifferencesToBeFound; differenceButtonNumber++)
		{
			// Buttons that are already disabled, such as found ones, keep their current state.
			if (_differenceButtons[differenceButtonNumber].controlIsEnabled)
			{
				_differenceButtons[differenceButtonNumber].ToggleState();
			}
		}
	}
	
	public void UnHideDifferences()
	{
		for (uint differenceButtonNumber=0; differenceButtonNumber<numberDifferencesToBeFound; differenceButtonNumber++)
		{
			if (_differenceButtons[differenceButtonNumber].controlIsEnabled)
			{
				_differenceButtons[differenceButtonNumber].ToggleState();
			}
		}
	}
}
