/*
 * Story panel where thumbnails pick the text shown in textStory. The synopsis appears at start and
 * whenever its thumbnail is pressed, and each character thumbnail shows its matching text. A
 * further button opens the configured web address through Application.OpenURL.
 */
using UnityEngine;

public class PanelTextColliderWorld : MonoBehaviour
{
	public UIButton[] characterThumbnails;
	/// <summary>
	/// Must line up index by index with characterThumbnails.
	/// </summary>
	public TextAsset[] characterTexts;
	public UIButton synopsisThumbnail;
	public TextAsset synopsisText;
	public UIButton facebookButton;
	public SpriteText textStory;
	public string facebookWebsite = "http://www.facebook.com/example-game-page";
    
	// Use this for initialization
	void Start () {
		if (!synopsisThumbnail
			|| !synopsisText
			|| !facebookButton
			|| !textStory)
		{
			Debug.LogWarning(this.GetType().Name + " is missing a reference.");
			return;
		}

		// Every character thumbnail shares one handler, which finds the pressed thumbnail by its
		// position in the array.
		foreach (UIButton characterThumbnail in characterThumbnails)
		{
			characterThumbnail.AddInputDelegate(
				ReactCharacterThumbnailInput);
		}

		synopsisThumbnail.AddInputDelegate(ReactSynopsisThumbnailInput);
		facebookButton.AddInputDelegate(ReactFacebookButtonInput);

		textStory.Text = synopsisText.text;
	}
	
    void ReactCharacterThumbnailInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
			UIButton thumbnail = (UIButton) ptr.targetObj;
			int i;
			// The index at which the sender is found selects the text, so the third thumbnail
			// shows characterTexts[2].
			for (i=0; i<characterThumbnails.Length; i++)
			{
				if (thumbnail == characterThumbnails[i])
				{
					break;	
				}
			}

			textStory.Text = characterTexts[i].text;
        }
    }

    void ReactSynopsisThumbnailInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
			textStory.Text = synopsisText.text;
        }
    }

    void ReactFacebookButtonInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
			Application.OpenURL(facebookWebsite);
        }
    }
}
