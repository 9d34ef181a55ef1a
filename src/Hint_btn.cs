/*
 * Spends one of a limited number of hints per press: number holds the hints left, and each press
 * lowers it, asks the game logic for a hint and shows the new count.
 */
using UnityEngine;

public class Hint_btn : MonoBehaviour {
	
	private SpriteText _spriteText;
	public UIButton button;
	public int number;
	public HiddenItemsGameLogic logic;
    // Use this for initialization
    void Start () 
	{
		_spriteText = gameObject.GetComponent<SpriteText>();
		button.AddInputDelegate(Click);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Click(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if(number > 0)
			{
				number--;
				logic.Hint();
				_spriteText.Text = "" + number;
			}
		}
	}
}
