/*
 * Star ratings are saved per level and shown as sprite animation indices 0 to 3.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{
	public enum StarsState
	{
		NoStars = 0,
		OneStar,
		TwoStars,
		ThreeStars
	}
}
