using UnityEngine;

/// <summary>
/// Unity names copies of a prefab with a "(Clone)" suffix, so tests look for "Loading(Clone)".
/// </summary>
public class ButtonWithLoading : MonoBehaviour
{
	// Prefab shown while a scene loads.
	public const string LOADING_PREFAB_NAME = "Loading";
}
