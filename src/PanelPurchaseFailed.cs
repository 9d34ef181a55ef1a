/*
 * Drives the purchase-failed message panel. Other code picks one of the configured messages with
 * the UseText methods, and Hide and Reveal pass through to the bistate panel. Once Start has found
 * the panel, the label and the texts, a press on the panel shows the loading prefab and loads the
 * Map scene.
 */
using UnityEngine;

public class PanelPurchaseFailed : MonoBehaviour
{
	private UIBistateInteractivePanel _panel;
	public SpriteText _spriteText;
	public string textPurchaseRestoreFailed;
	public string textPurchaseFailed;
	public string textLevelsRemainBlocked;
	public string textParentalControl;
	public string textTimedOut;

	/// <summary>
	/// Reads and writes the label in _spriteText; each UseText method sets its message through this
	/// property.
	/// </summary>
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

		if (!_spriteText)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");

			return;
		}

		if (textPurchaseRestoreFailed == string.Empty || textPurchaseFailed == string.Empty || 
		    textLevelsRemainBlocked == string.Empty || textParentalControl == string.Empty)
		{
			Debug.LogWarning(GetType().Name + " is missing a text.");

			return;
		}

		// The input handler is attached only when every check above passes, so a misconfigured
		// panel ignores presses.
		_panel.AddInputDelegate(PanelReceivedInput);
	}

	protected void PanelReceivedInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Instantiate(Resources.Load(ButtonWithLoading.LOADING_PREFAB_NAME));
			Application.LoadLevel("Map");
		}
	}

	public void UseTextPurchaseRestoreFailed()
	{
		Text = textPurchaseRestoreFailed;
	}

	public void UseTextPurchaseFailed()
	{
		Text = textPurchaseFailed;
	}

	public void UseTextLevelsRemainBlocked()
	{
		Text = textLevelsRemainBlocked;
	}

	public void UseTextParentalControl()
	{
		Text = textParentalControl;
	}

	public void UseTextTimedOut()
	{
		Text = textTimedOut;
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
