// Stand-in for EZ GUI's input: POINTER_INFO, IUIObject, the delegates and UIManager.
// EZ GUI can't be had here; this small replacement is written from the scripts' calls.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		DRAG,
		RELEASE_OFF
	}

	public INPUT_EVENT evt;
	public IUIObject targetObj;
	public Ray ray;
}

public delegate void InputDelegate(ref POINTER_INFO ptr);
public delegate void ValueChangedDelegate(IUIObject obj);
public delegate void AnimCompleteDelegate(SpriteBase sprite);
public delegate void PointerListener(POINTER_INFO ptr);

public interface IUIObject
{
	// Gets the input when it is enabled and shown.
	void OnInput(ref POINTER_INFO ptr);
}

public class UIManager
{
	public static readonly UIManager instance = new UIManager();

	List<PointerListener> _listeners = new List<PointerListener>();

	public void AddMouseTouchPtrListener(PointerListener listener)
	{
		_listeners.Add(listener);
	}

	// The host's input: the pointer listeners, then the target (null: a press on empty space).
	public void SendInput(POINTER_INFO.INPUT_EVENT evt, IUIObject target, Vector3 point)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.targetObj = target;
		ptr.ray.origin = point;

		// A listener goes with its destroyed object, as a scene's UIManager does.
		_listeners.RemoveAll(l => l.Target is Object && !(Object)l.Target);
		foreach (PointerListener listener in _listeners.ToArray())
		{
			listener(ptr);
		}
		if (target != null)
		{
			target.OnInput(ref ptr);
		}
	}
}
