// Stand-in for 2D Toolkit (tk2d): tk2dButton, a button on its object's collider. While the button is
// enabled, a press on the collider raises ButtonDownEvent, the release raises ButtonUpEvent, and a
// release over the collider (a tap) raises ButtonPressedEvent and sends messageName to targetObject.
using System;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	// Receives messageName on a tap (both set in the inspector).
	public GameObject targetObject;
	public string messageName = "";

	[field: NonSerialized]
	public event ButtonHandlerDelegate ButtonPressedEvent;
	[field: NonSerialized]
	public event ButtonHandlerDelegate ButtonDownEvent;
	[field: NonSerialized]
	public event ButtonHandlerDelegate ButtonUpEvent;

	void OnMouseDown()
	{
		if(enabled && ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
	}

	void OnMouseUp()
	{
		if(enabled && ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
	}

	void OnMouseUpAsButton()
	{
		if(!enabled)
		{
			return;
		}
		if(ButtonPressedEvent != null)
		{
			ButtonPressedEvent(this);
		}
		if(targetObject != null && !string.IsNullOrEmpty(messageName))
		{
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
