using UnityEngine;

/// <summary>
/// Names of the scene loading messages.
/// </summary>
public class SceneUtilsEvent {
	public const string SHOW_LOADING = "SHOW_LOADING";
}
