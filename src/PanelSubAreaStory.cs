using UnityEngine;

public class PanelSubAreaStory : MonoBehaviour 
{
	////////////////////////////////////////////////////////////
	///////////	CONFIGURATION VARIABLES             ///////////
	////////////////////////////////////////////////////////////
	
	/// Scene story text
	public SpriteText text;
	
	/// Bistate Interactive Panel  
	private UIBistateInteractivePanel _panel;
	
	/// Only show when the game isn't blocked
	public bool onlyShowIfUnblocked = false;
	
	////////////////////////////////////////////////////////////
	///////////	METHOD						  /////////
	////////////////////////////////////////////////////////////

	
	private void Awake()
	{
		// Get components
		_panel = this.GetComponent<UIBistateInteractivePanel>();
		if (!_panel) {
			Debug.LogWarning(this.GetType().Name + " missing a component.");
			return;
		}
	}
	
	
	
	/// <summary>
	/// Sub area numbers are 1-based here, since GetSubAreaStory reads index number minus one.
	/// </summary>
	private void Start() 
	{
		if (!text) {
			Debug.LogError(this.GetType().Name + " missing a reference.");
			return;
		}
		
		// Get scene manager
		GameObject sceneManager = GameObject.Find("SceneManager");
		if (!sceneManager) {
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		
		// Get SceneManager level number
		SceneManager sceneObj = sceneManager.GetComponent<SceneManager>();
		
		// Get sub area number
		uint subAreaNumber = sceneObj.GetCurrentSubAreaNumber();
		
		// Set as subarea story text
		text.Text = TextXmlProxy.Instance.GetSubAreaStory(subAreaNumber);
		
		// With onlyShowIfUnblocked, the automatic reveal happens only when a blocked state is
		// stored and is not blocked. The story text is set either way.
		if (onlyShowIfUnblocked && !Purchase.HasBlocked()) return;
		if (onlyShowIfUnblocked && Purchase.IsBlocked()) return;
		
		CheckVisited();
	}
	
	
	
	private void CheckVisited()
	{
		/// Fetch level name
		string currSubAreaName = SceneManager.CurrentSubAreaName();
		
		/// Check if the subarea is a new one
		if (!PlayerID.HasVisited(currSubAreaName) || !PlayerID.WasVisited(currSubAreaName))
		{
			// A missing visited record counts as unvisited. Marking it afterwards keeps the panel
			// from revealing itself on later loads.
			_panel.Reveal();
			PlayerID.SetVisited(currSubAreaName, true);
		}
	}
	
	
	
	/// Reveal the story panel
	public void Reveal()
	{
		/// Fetch level name
		string currSubAreaName = SceneManager.CurrentSubAreaName();
		
		// Unlike CheckVisited, this ignores onlyShowIfUnblocked and the visited state.
		_panel.Reveal();
		PlayerID.SetVisited(currSubAreaName, true);
	}
}
