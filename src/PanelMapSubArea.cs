/*
 * Labels a map panel with the display name SceneManager gives for its area. The dummy area counts
 * as unset, and setup stops with a warning if the area is unset or the label or SceneManager
 * object is missing.
 */
using UnityEngine;

public class PanelMapSubArea : MonoBehaviour
{
	public SceneManager.Area area;
	
	public SpriteText areaLabel;
	
	// Use this for initialization
	void Start ()
	{
		if (area == SceneManager.Area.dummy)
		{
			Debug.LogWarning(this.GetType().Name + " value incorrectly set.");
			return;
		}
		
		if (!areaLabel)
		{
			Debug.LogWarning(this.GetType().Name + " missing a reference.");
			return;
		}
		
		GameObject sceneManagerGameObject = GameObject.Find("SceneManager");
		if (!sceneManagerGameObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		SceneManager sceneManager = sceneManagerGameObject.GetComponent<SceneManager>();

		areaLabel.Text = sceneManager.GetAreaName(area);
	}
}
