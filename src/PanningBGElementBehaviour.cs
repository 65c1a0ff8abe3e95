/*
 * Moves a background element down by a fraction of each camera move, so it drifts more slowly than
 * the camera, and destroys it once it falls below maxLocalY. Each tween uses the camera's speed
 * and ease type. The listener is removed only in OnDestroy, so the element still moves while
 * disabled.
 */
using UnityEngine;

public class PanningBGElementBehaviour : MonoBehaviour 
{
	public float panSpeed = 0.05f;
	public float maxLocalY = -978;

	private Vector3 currentPosition;

	void Awake() 
	{
		Messenger<float, float>.AddListener ( MessengerEvents.CAMERA_MOVING, OnCameraMove );
		currentPosition = transform.localPosition;
	}

	void OnDestroy() 
	{
		Messenger<float, float>.RemoveListener ( MessengerEvents.CAMERA_MOVING, OnCameraMove );
	}

	void OnDisable()
	{

	}

	void OnCameraMove(float yDistance, float cameraMoveSpeed)
	{
		// The sign is dropped, so the element always moves down whatever the camera's direction: a
		// move of -200 at 0.05 gives 10 units down.
		float deductedY = yDistance * panSpeed;

		if (deductedY < 0) {
			deductedY = - deductedY;
		}

		// Reads the live transform rather than the stored value, so a new move starts from
		// wherever a running tween has reached.
		currentPosition = transform.localPosition;
		currentPosition.y -= deductedY;

		gameObject.MoveTo(currentPosition, cameraMoveSpeed, GameCameraBehaviour.CAMERA_EASETYPE, "OnMoveComplete", true);
	}

	void OnMoveComplete()
	{
		// Checked only when a tween finishes: with the default -978, an element at -980 is
		// destroyed.
		if (transform.localPosition.y < maxLocalY)
			Destroy(gameObject);
	}
}
