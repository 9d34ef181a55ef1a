/*
 * Reveals map area tabs for unlocked levels. All tabs but the first start hidden. Levels are then
 * walked in order from SceneManager.FIRST_LEVEL_INDEX through LevelNumber, and the tab for each
 * unlocked level's area is shown.
 */
using UnityEngine;

public class MapAreas : MonoBehaviour
{
	public UIPanelTab[] areaButtons;
	
	SceneManager _sceneManager;

	// Use this for initialization
	void Start ()
	{
		GameObject sceneManagerGameObject = GameObject.Find("SceneManager");
		if (!sceneManagerGameObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		_sceneManager = sceneManagerGameObject.GetComponent<SceneManager>();

		for (uint areaNumber=1; areaNumber<areaButtons.Length; areaNumber++)
		{
			areaButtons[areaNumber].Hide(true);
		}

		for (uint levelNumber=SceneManager.FIRST_LEVEL_INDEX; levelNumber<=_sceneManager.LevelNumber; levelNumber++)
		{
			string levelName = _sceneManager.levelNames[levelNumber];

			if (PlayerID.HasLocked(levelName) &&
				!PlayerID.IsLocked(levelName))
			{
				SceneManager.Area levelArea = _sceneManager.levelAreas[levelNumber];

				// The area enum value is used as the tab index, so areaButtons must follow the
				// enum order.
				int areaNumber = (int) levelArea;

				areaButtons[areaNumber].Hide(false);
			}
			else
			{
				// Stops at the first locked or unrecorded level; later levels are not checked.
				break;
			}
		}
	}
}
