/*
 * Fills the backpack-item win panel for the current level: the level number from the SceneManager
 * selects both the icon animation and the description text.
 */
using UnityEngine;

public class PanelBackpackItemWin : MonoBehaviour 
{
	private const string DESCRIPTION_FILE_NAME = "description";
	public PackedSprite itemIcon;
	public SpriteText text;
	
	void Start () 
	{
		if (!itemIcon || !text)
		{
			Debug.LogError(GetType().Name + " missing a reference.");
			return;
		}
		
		// Get levelNumber for prefabPath
		GameObject gObject = GameObject.Find("SceneManager");
		if (!gObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		SceneManager sceneManager = gObject.GetComponent<SceneManager>();
		uint levelNumber = sceneManager.GetCurrentLevelNumber();
		
		// Set appropriate item
		uint itemNumber = levelNumber;
		// The level number is used directly as the animation index, so the icon needs one
		// animation per level, in level order.
		itemIcon.PlayAnim((int)itemNumber);
		
		// Set appropriate description
		text.Text = TextXmlProxy.Instance.GetBackpackItemWinText(levelNumber);
	}
}
