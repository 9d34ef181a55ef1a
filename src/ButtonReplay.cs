/*
 * Makes a scene-loading button reload whichever level is currently loaded, so pressing it restarts
 * the scene.
 */
using UnityEngine;

public class ButtonReplay : MonoBehaviour
{
	UIBtnLoadScene _UIButton;
	
	// Use this for initialization
	void Start ()
	{
		_UIButton = GetComponent<UIBtnLoadScene>();
		if (!_UIButton)
		{
			Debug.LogWarning("ButtonReplay not connected to UIButton.");
			return;
		}
		
		_UIButton.scene = Application.loadedLevelName;
	}
}
