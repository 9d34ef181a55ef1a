// Stand-in for EZ GUI's sprites: SpriteBase, PackedSprite and SpriteText. No drawing: state only.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	bool _hidden;

	public void Hide(bool hide)
	{
		_hidden = hide;
	}

	public bool IsHidden()
	{
		return _hidden;
	}
}

public class PackedSprite : SpriteBase
{
	// The animation playing: its index or its name.
	public string CurrentAnim { get; private set; }

	public void PlayAnim(int index)
	{
		CurrentAnim = index.ToString();
	}

	public void PlayAnim(string name)
	{
		CurrentAnim = name;
	}
}

public class SpriteText : SpriteBase
{
	public string Text { get; set; }
}
