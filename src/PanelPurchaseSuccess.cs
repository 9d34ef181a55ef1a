/*
 * Shows the purchase or restore success message chosen by UseTextPurchaseSuccess or
 * UseTextPurchaseRestoreSuccess, with Hide and Reveal passed to its bistate panel. Once Start has
 * found the panel, the label, the input-block panel and both texts, a press on the panel hides
 * panelPurchaseInputBlock. That handler does not hide the success panel itself.
 */
using UnityEngine;

public class PanelPurchaseSuccess : MonoBehaviour
{
	private UIBistateInteractivePanel _panel;
	public SpriteText _spriteText;
	public UIBistateInteractivePanel panelPurchaseInputBlock;
	public string textPurchaseRestoreSuccess;
	public string textPurchaseSuccess;

	private string Text
	{
		get { return _spriteText.Text; }
		set { _spriteText.Text = value; }
	}
	
	void Start()
	{
		_panel = GetComponent<UIBistateInteractivePanel>();
		
		if (!_panel)
		{
			Debug.LogWarning(GetType().Name + " is missing a component.");
			
			return;
		}
		
		if (!_spriteText || !panelPurchaseInputBlock)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			
			return;
		}
		
		if (textPurchaseRestoreSuccess == string.Empty || textPurchaseSuccess == string.Empty)
		{
			Debug.LogWarning(GetType().Name + " is missing a text.");
			
			return;
		}

		// Registered last, so presses do nothing when any check above fails.
		_panel.AddInputDelegate(PanelReceivedInput);
	}

	protected void PanelReceivedInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			panelPurchaseInputBlock.Hide();
		}
	}

	public void UseTextPurchaseRestoreSuccess()
	{
		Text = textPurchaseRestoreSuccess;
	}
	
	public void UseTextPurchaseSuccess()
	{
		Text = textPurchaseSuccess;
	}
	
	public void Hide()
	{
		_panel.Hide();
	}
	
	public void Reveal()
	{
		_panel.Reveal();
	}
}
