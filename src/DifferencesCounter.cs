/*
 * Shows progress in a find-the-differences round on a sprite text as found over total, for example
 * "2/5" after two of five finds.
 */
using UnityEngine;

public class DifferencesCounter : MonoBehaviour
{
	public SpriteText differencesCounterText;
	
	// Use this for initialization
	void Start ()
	{
		if (!differencesCounterText)
		{
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");
			return;
		}
	}
	
	public void SetDifferences(int numberDifferencesFound, int numberDifferencesToBeFound)
	{
		differencesCounterText.Text = numberDifferencesFound.ToString() + "/" + numberDifferencesToBeFound;
	}
}
