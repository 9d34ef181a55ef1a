using System.IO;
using System;
using UnityEngine;

/// <summary>
/// Text xml proxy.
/// This class reads a provided text/xml file
/// and loads all game texts from it.
/// </summary>
public class TextXmlProxy : MonoBehaviour
{	
    ////////////////////////////////////////////////////////
	/// PARAMETER TAGS
    ////////////////////////////////////////////////////////
	
	/// Sub area story text tag
	private const string SUB_AREA_STORY_TAG = "SubAreaStory";
	private const string WIN_TAG = "Win";
	private const string ITEM_TAG = "Item";
	private const string INTRO_TAG = "Introduction";
	private const string CONCLUSION_TAG = "Conclusion";
	
	////////////////////////////////////////////////////////
	/// VARIABLES
    ////////////////////////////////////////////////////////
	
    /// <summary>
    /// The text asset.
    /// </summary>
    public TextAsset textAsset = null;  //used to show the asset in the inspector.
	
	/// SubArea story texts
	private string[] _subAreaStoryTexts;
	
	/// Maximum intro text
	private uint MAXIMUM_INTRO_TEXTS = 10;
	
	/// Maximum conclusion text
	private uint MAXIMUM_CONCLUSION_TEXTS = 10;
	
	/// Backpack item win text
	private string[] _backpackItemWinTexts;
	
	/// Backpack item text
	private string[] _backpackItemTexts;
	
	/// Introduction texts
	private string[] _introductionTexts;
	
	/// Conclusion texts
	private string[] _conclusionTexts;
	
	/// Split character
	private char[] SPLIT_CHARACTERS = new char[] { '=' };
    
	/// The instance of this class.
	private static TextXmlProxy instance = null;
	
	/// Scene manager
	private SceneManager _sceneManager;
	
    ////////////////////////////////////////////////////////
	/// PROPERTIES
    ///////////////////////////////////////////////////////
	
    /// Instance property.
    public static TextXmlProxy Instance
    {
        get
        {
            // Null until the first TextXmlProxy awakes. Any later one destroys its whole
            // GameObject, so the first instance is kept.
            return instance;
        }
    }

    ////////////////////////////////////////////////////////
	/// METHODS
    ///////////////////////////////////////////////////////	
	
    /// <summary>
    /// Loads a parameter.
    /// </summary>
    /// <param name='parameterName'>
    /// Parameter name.
    /// </param>
    /// <param name='parameterContent'>
    /// Parameter content.
    /// </param>
    protected void LoadParameter(string parameterName, string parameterContent)
	{
		// Tags are tried in this order and the first matching prefix wins, so a new tag that
		// starts with an existing one must be checked ahead of it. The numeric suffix is 1-based:
		// "SubAreaStory3" is stored at index 2. A non-numeric or empty suffix throws
		// FormatException. A suffix of 0, or one past the array size, throws
		// IndexOutOfRangeException. Names matching no tag are ignored.
		if (parameterName.StartsWith(SUB_AREA_STORY_TAG))
		{
			// Find out sub area index
			// Remove tag from the string
			string subAreaIndex = parameterName.Substring(SUB_AREA_STORY_TAG.Length);
			// Convert string payload to int
			int subAreaPos = System.Convert.ToInt32(subAreaIndex);
			// Add to story texts array
			_subAreaStoryTexts[subAreaPos - 1] = parameterContent;
		}
		
		else if (parameterName.StartsWith(WIN_TAG))
		{
			// Find out sub area index
			// Remove tag from the string
			string subAreaIndex = parameterName.Substring(WIN_TAG.Length);
			// Convert string payload to int
			int subAreaPos = System.Convert.ToInt32(subAreaIndex);
			// Add to win texts array
			_backpackItemWinTexts[subAreaPos - 1] = parameterContent;
		}
		
		else if (parameterName.StartsWith(ITEM_TAG))
		{
			// Find out sub area index
			// Remove tag from the string
			string subAreaIndex = parameterName.Substring(ITEM_TAG.Length);
			// Convert string payload to int
			int subAreaPos = System.Convert.ToInt32(subAreaIndex);
			// Add to item texts array
			_backpackItemTexts[subAreaPos - 1] = parameterContent;
		}
		
		else if (parameterName.StartsWith(INTRO_TAG))
		{
			// Find out sub area index
			// Remove tag from the string
			string subAreaIndex = parameterName.Substring(INTRO_TAG.Length);
			// Convert string payload to int
			int subAreaPos = System.Convert.ToInt32(subAreaIndex);
			// Add to introduction texts array
			_introductionTexts[subAreaPos - 1] = parameterContent;
		}
		
		else if (parameterName.StartsWith(CONCLUSION_TAG))
		{
			// Find out sub area index
			// Remove tag from the string
			string subAreaIndex = parameterName.Substring(CONCLUSION_TAG.Length);
			// Convert string payload to int
			int subAreaPos = System.Convert.ToInt32(subAreaIndex);
			// Add to conclusion texts array
			_conclusionTexts[subAreaPos - 1] = parameterContent;
		}
	}
	
	
    /// <summary>
    /// Loads a parameter Line.
    /// </summary>
    /// <param name='line'>
    /// Line with xml text.
    /// </param>
    protected void LoadParameterLine(string line)
	{
		// Split line
		string[] separatedString = line.Split(SPLIT_CHARACTERS, 2);
		
		// Parameter name is the first one
		string parameterName = separatedString[0];
		
		// Parameter content is the second.
		// Remove first double quote
		string parameterContent = separatedString[1].Substring(1);
		
		// Load parameters
		LoadParameter(parameterName, parameterContent);
	}
	
	
    /// <summary>
    /// Loads the text asset parameters.
    /// </summary>
    protected void LoadTextAssetParameters()
	{
		// Get an stream reader
		StringReader stringReader = new StringReader(textAsset.text);
		
		// Parsing XML content line by line
		do {	
			// Read line			
			string line = stringReader.ReadLine();
			if (line == null) break;
			// Only truly empty lines are skipped. Every other line is split at its first '=' only,
			// so the content may contain '='. The name keeps any surrounding spaces, and the first
			// character after '=' is dropped as the opening quote. A line with no '=', or with
			// nothing after it, throws and stops the rest of the loading.
			if (line == string.Empty) continue;
			
			// Load parameter line
			LoadParameterLine(line);
		} while (true);
	}
	
	
    /// <summary>
    /// Init this instance.
    /// </summary>
    protected void Init()
	{
		// Check if the asset was set on inspector
		if (!textAsset) {
			// Returning here or below leaves every array null, so every getter throws
			// NullReferenceException.
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");	
			return;
		}
		
		// Get reference to SceneManager
		GameObject sceneManagerObject = GameObject.Find("SceneManager");
		if (!sceneManagerObject) {
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		else _sceneManager = sceneManagerObject.GetComponent<SceneManager>();
		
		// Sized once from LevelNumber in the scene where the first instance awakes. The object
		// persists across scene loads and Init never runs again, so later scenes keep this size.
		_subAreaStoryTexts = new string[_sceneManager.LevelNumber];
		_backpackItemWinTexts = new string[_sceneManager.LevelNumber];
		_backpackItemTexts = new string[_sceneManager.LevelNumber];
		// Introduction and conclusion indices therefore run from 1 to 10.
		_introductionTexts = new string[MAXIMUM_INTRO_TEXTS];
		_conclusionTexts = new string[MAXIMUM_CONCLUSION_TEXTS];
		
		// Load parameters from xml
		LoadTextAssetParameters();
	}
	
	
	
    /// <summary> 
    /// Awakes this object.
    /// </summary>
    private void Awake()
    {
				
        // Check if there isn't two objects already instanced
        if(instance != null && instance != this)
        { 
            //Then destroy this instance
            Destroy(this.gameObject);  
        }
		// Check if its the first time this object is instanced
        else
        {            
            // Set instance value to this
            instance = this;
			
			// Don't destroy this object on load!
	        DontDestroyOnLoad(this.gameObject);
			
			// Init
			Init();
        }
    }
	
	////////////////////////////////////////////////////////
	/// PUBLIC METHODS
    ///////////////////////////////////////////////////////	
	
	/// <summary>
	/// Gets the backpack item win text.
	/// </summary>
	/// <returns>
	/// The backpack item win text.
	/// </returns>
	/// <param name='itemIndex'>
	/// The backpack item index.
	/// </param>
	public string GetBackpackItemWinText(uint itemIndex)
	{
		// Indices are 1-based. Passing 0 wraps the unsigned subtraction to 4294967295 and throws
		// IndexOutOfRangeException. Entries never loaded return null.
		return _backpackItemWinTexts[itemIndex - 1];
	}

    /// <summary>
    /// Gets the subarea story.
    /// </summary>
    /// <returns>
    /// The subarea story.
    /// </returns>
    /// <param name='itemIndex'>
    /// Item index.
    /// </param>
	public string GetSubAreaStory(uint itemIndex)
	{
		// Story entries are keyed by sub area number, with the same 1-based rule as the other
		// getters.
		return _subAreaStoryTexts[itemIndex - 1];
	}
	
	
	/// <summary>
	/// Gets the item text.
	/// </summary>
	/// <returns>
	/// The item text.
	/// </returns>
	/// <param name='itemIndex'>
	/// Item index.
	/// </param>
	public string GetItemText(uint itemIndex)
	{		
		return _backpackItemTexts[itemIndex - 1];
	}
	
	/// <summary>
	/// Gets the introduction text.
	/// </summary>
	/// <returns>
	/// The introduction text.
	/// </returns>
	/// <param name='itemIndex'>
	/// The introduction index.
	/// </param>
	public string GetIntroductionText(uint itemIndex)
	{
		return _introductionTexts[itemIndex - 1];
	}
	
	/// <summary>
	/// Gets the conclusion text.
	/// </summary>
	/// <returns>
	/// The conclusion text.
	/// </returns>
	/// <param name='itemIndex'>
	/// The conclusion index.
	/// </param>
	public string GetConclusionText(uint itemIndex)
	{
		return _conclusionTexts[itemIndex - 1];
	}
}
