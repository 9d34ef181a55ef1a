/*
 * Backpack panel where item thumbnail i stands for level i + 1. Thumbnails of finished levels get
 * a press handler and the others are disabled. Pressing one shows that item's text from
 * TextXmlProxy and plays the matching detail animation. The back button hides the detail and
 * restores the default label.
 */
using UnityEngine;

public class PanelBackpack : MonoBehaviour
{
	public UIRadioBtn[] itemButtons;
	public SpriteText itemSpriteText;
	public PackedSprite itemDetail;
	public SoundFX itemButtonPressedSound;
	public UIButton buttonBack;
	
	public string noItemPressedString;
	
	SceneManager _sceneManager;
	
	/// <summary>
	/// True once any thumbnail is enabled; chooses between an empty label and noItemPressedString.
	/// </summary>
	bool _hasItemActive;
	
	protected void SetupThumbnailButtons()
	{
		for (int thumbnail=0; thumbnail<itemButtons.Length; thumbnail++)
		{
			int levelNumber = LevelNumber(thumbnail);
			string levelName = _sceneManager.levelNames[levelNumber];

			if (PlayerID.WasFinished(levelName))
			{
				itemButtons[thumbnail].AddInputDelegate(ReactItemButton);
				_hasItemActive = true;
			}
			else
			{
				itemButtons[thumbnail].controlIsEnabled = false;
			}
		}

		if (!_hasItemActive)
		{
			itemSpriteText.Text = "";
		}
		else
		{
			itemSpriteText.Text = noItemPressedString;
		}
	}
	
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
		
		if (!itemSpriteText
			|| !itemDetail
			|| !itemButtonPressedSound
			|| !buttonBack)
		{
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");
			return;
		}

		// Needs _sceneManager, so it runs only after the lookup above succeeds.
		SetupThumbnailButtons();
		
		buttonBack.AddInputDelegate(ReactButtonBack);
	}
	
	public void ReactItemButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			// The sender's position in itemButtons gives both the item text number and the detail
			// animation index, so thumbnail 2 shows item 3's text and animation 2.
			UIRadioBtn itemButton = (UIRadioBtn) ptr.targetObj;
			int thumbnail;
			for (thumbnail=0; thumbnail<itemButtons.Length; thumbnail++)
			{
				if (itemButtons[thumbnail] == itemButton)
				{
					break;	
				}
			}
			
			uint itemNumber = (uint) thumbnail + 1;
			itemSpriteText.Text = TextXmlProxy.Instance.GetItemText(itemNumber);
			itemDetail.PlayAnim(thumbnail);

			itemDetail.Hide(false);
		}
	}
	
	public void ReactButtonBack(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			itemDetail.Hide(true);
			
			if (!_hasItemActive)
			{
				itemSpriteText.Text = "";
			}
			else
			{
				itemSpriteText.Text = noItemPressedString;
			}
		}
	}
	
	/// <summary>
	/// Maps a thumbnail index to its level index by adding one, so 0 becomes 1.
	/// </summary>
	public static int LevelNumber(int itemNumber)
	{
		return itemNumber + 1;
	}
}
