using UnityEngine;

/// <summary>
/// Sits on the main camera and gives the size of the screen in game units, which the layout
/// code places objects against (the middle of the screen is resolution.x / 2).
/// </summary>
public class ScaledTk2dCamera : MonoBehaviour {

	public Vector2 resolution = new Vector2(960, 640);
}
