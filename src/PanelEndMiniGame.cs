/*
 * Holds the end-of-game panel's labels and sprites for MiniGameLogic to fill. It switches the
 * title between the win text and the time-up text, plays star animations, and hides the win-only
 * children when time runs out. Start only checks that the panel component and each child reference
 * are present.
 */
using UnityEngine;

public class PanelEndMiniGame : MonoBehaviour 
{
	public ButtonNextLevelSubArea buttonNextLevelSubArea;
	public string timeIsUpTitle;
	public string winTitle;
	
	public SpriteText highscoreText;
	public SpriteText scoreText;
	public SpriteText timeText;
	public SpriteText titleText;
	public SpriteText highscoreBadgeText;
	
	public PackedSprite highscoreBadgeSprite;
	public PackedSprite scoreStarsSprite;
	public PackedSprite highscoreStarsSprite;
	
	private UIBistateInteractivePanel _panel;
	
	public UIBistateInteractivePanel Panel
	{
		get{return _panel;}
	}
	
	void Start () 
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		if (!_panel)
		{
			Debug.LogWarning("PanelEndMiniGame does not have UIBistateInteractivePanel component.");
			return;
		}
		
		if (!buttonNextLevelSubArea || !highscoreText || !scoreText || !timeText || !highscoreBadgeSprite
			|| !highscoreBadgeText || !scoreStarsSprite || !highscoreStarsSprite || !titleText)
		{
			Debug.LogWarning("PanelEndMiniGame is missing a reference to one of its children.");
			return;
		}
	}
	
	public void SetScoreStarsState(Score.StarsState starsState)
	{
		// The StarsState value is cast to the animation index, so NoStars through ThreeStars play
		// animations 0 to 3.
		scoreStarsSprite.PlayAnim((int)starsState);
	}
	
	public void SetHighscoreStarsState(Score.StarsState starsState)
	{
		highscoreStarsSprite.PlayAnim((int)starsState);
	}
	
	public void HideWinChildren()
	{
		timeText.Hide(true);
		scoreStarsSprite.Hide(true);
	}
	
	public void SetWinTitleText()
	{
		titleText.Text = winTitle;
	}
	
	public void SetTimeIsUpTitleText()
	{
		titleText.Text = timeIsUpTitle;
	}
}
