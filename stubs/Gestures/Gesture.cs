// Stand-in for the touch-gesture plug-in: Gesture, whose static events report a finger going down,
// dragging, ending a drag and going up (in screen points), and DragInfo, one step of a drag. The
// host raises them from its pointer input.
using UnityEngine;

public static class Gesture
{
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void PointHandler(Vector2 pos);

	public static event DraggingHandler onDraggingE;
	public static event PointHandler onDraggingEndE;
	public static event PointHandler onDownE;
	public static event PointHandler onUpE;

	public static void RaiseDown(Vector2 pos)
	{
		if(onDownE != null)
		{
			onDownE(pos);
		}
	}

	public static void RaiseDragging(DragInfo dragInfo)
	{
		if(onDraggingE != null)
		{
			onDraggingE(dragInfo);
		}
	}

	public static void RaiseDraggingEnd(Vector2 pos)
	{
		if(onDraggingEndE != null)
		{
			onDraggingEndE(pos);
		}
	}

	public static void RaiseUp(Vector2 pos)
	{
		if(onUpE != null)
		{
			onUpE(pos);
		}
	}
}

public class DragInfo
{
	// Where the finger is now and how far it moved since the last step, in screen points.
	public Vector2 pos;
	public Vector2 delta;

	public DragInfo(Vector2 pos, Vector2 delta)
	{
		this.pos = pos;
		this.delta = delta;
	}
}
