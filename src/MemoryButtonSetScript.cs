/*
 * Coordinates the memory tile pairs under this object. Awake links each pair back to this set,
 * Start shuffles the tiles' positions, and the pairs then report every flipped tile and every
 * matched pair. The on count minus the paired count gives the tiles shown but not yet matched, and
 * reaching twice the number of pairs in the paired count calls Win. Two shown tiles that do not
 * match are flipped back after buttonShowDuration.
 */
using UnityEngine;
using System.Collections;

public class MemoryButtonSetScript : MonoBehaviour 
{
	public float buttonShowDuration = 1.0f;
	public MemoryGameLogicScript memoryGameLogicScript;
	
	uint _numberButtonsOn;		// Set to zero at end of pair logic.
	uint _numberButtonsPaired;
	uint _totalNumberMemoryButtons;
	UIStateToggleBtn[] _buttonsOnNotPaired = new UIStateToggleBtn[2];
	MemoryButtonPairScript[] _memoryButtonPairs;
	Vector3[] _memoryButtonPositions;
	
	void Awake()
	{
		_memoryButtonPairs = GetComponentsInChildren<MemoryButtonPairScript>();
		// Each pair has two tiles, so 3 pairs give 6 positions.
		_totalNumberMemoryButtons = (uint)_memoryButtonPairs.Length * 2;
		_memoryButtonPositions = new Vector3[_totalNumberMemoryButtons];
		foreach(MemoryButtonPairScript memoryButtonPair in _memoryButtonPairs)
		{
			memoryButtonPair.MemoryButtonSetScript = this;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		LookUpMemoryButtonPairsInHierarchy();
		ShuffleMemoryButtonsPositions();
	}
	
	void LookUpMemoryButtonPairsInHierarchy()
	{
		uint i = 0;
		foreach(MemoryButtonPairScript memoryButtonPair in _memoryButtonPairs)
		{
			memoryButtonPair.MemoryButtonSetScript = this;
			_memoryButtonPositions[i] = memoryButtonPair.Buttons[0].transform.position;
			_memoryButtonPositions[i+1] = memoryButtonPair.Buttons[1].transform.position;
			i += 2;
		}
	}
	
	void ShuffleMemoryButtonsPositions()
	{
		// This is a Fisher–Yates shuffle: each index i swaps with a random j in 0..i.
		System.Random rng = new System.Random();   
    	for (int i = _memoryButtonPositions.Length - 1; i > 0; i--)
    	{  
        	int j = rng.Next(i+1);  
        	Vector3 temp = _memoryButtonPositions[j];  
        	_memoryButtonPositions[j] = _memoryButtonPositions[i];  
        	_memoryButtonPositions[i] = temp;  
   	 	}
		
		ReassignMemoryButtonsPositions();
	}
	
	void ReassignMemoryButtonsPositions()
	{
		uint i = 0;
		foreach(MemoryButtonPairScript memoryButtonPair in _memoryButtonPairs)
		{
			memoryButtonPair.Buttons[0].transform.position = _memoryButtonPositions[i];
			memoryButtonPair.Buttons[1].transform.position = _memoryButtonPositions[i+1];
			i += 2;
		}
	}
	
	public bool IsEnabled()
	{
		return !memoryGameLogicScript.IsGameFinished;
	}
	
	public void IncrementNumberButtonsPaired()
	{
		++_numberButtonsPaired;
		if(_totalNumberMemoryButtons == _numberButtonsPaired)
		{
			memoryGameLogicScript.Win();
		}
	}
	
	public void IncrementNumberButtonsOn(UIStateToggleBtn buttonInteracted)
	{
		++_numberButtonsOn;
		// Example: a first flip gives 1 on and 0 paired, and that tile is stored in slot 0. If its
		// partner is flipped next, the pair adds 2 paired before this call, so 2 on minus 2 paired
		// is 0 and both tiles stay shown. If a non-matching tile is flipped instead, the count is
		// 2 and the flip-back is scheduled.
		if(1 == GetTotalNumberButtonsOnNotPaired())
		{
			_buttonsOnNotPaired[0] = buttonInteracted;
		}
		else if(2 == GetTotalNumberButtonsOnNotPaired())
		{
			_buttonsOnNotPaired[1] = buttonInteracted;
			// Won't keep button on until MVC thinks it can...
			StartCoroutine(DisableButtonsDelayed());
		}
	}
	
	IEnumerator DisableButtonsDelayed()
	{
		yield return new WaitForSeconds(buttonShowDuration);
		_buttonsOnNotPaired[0].controlIsEnabled = true;
		_buttonsOnNotPaired[1].controlIsEnabled = true;
		_numberButtonsOn -= 2;
	}
	
	public uint GetTotalNumberButtonsOnNotPaired()
	{
		return _numberButtonsOn - _numberButtonsPaired;
	}
}
