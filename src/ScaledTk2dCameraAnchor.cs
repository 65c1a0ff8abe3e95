/*
 * Places this object at one of nine points of the 2D Toolkit camera's resolution plus a pixel
 * offset, keeping its starting z. Start computes all nine points from the camera resolution once
 * and then calls UpdateTransform, which picks the one named by anchor.
 */
using UnityEngine;

	public class ScaledTk2dCameraAnchor : MonoBehaviour
	{
		public enum Anchor
		{
			UpperLeft,
			UpperCenter,
			UpperRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			LowerLeft,
			LowerCenter,
			LowerRight
		}
		
		
		/// <summary>
		/// Each anchor keeps the z of the object's starting local position, so anchoring never
		/// changes depth.
		/// </summary>
		private Vector3 upperLeftAnchor;
		private Vector3 upperCenterAnchor;
		private Vector3 upperRightAnchor;
		private Vector3 middleLeftAnchor;
		private Vector3 middleCenterAnchor;
		private Vector3 middleRightAnchor;
		private Vector3 lowerLeftAnchor;
		private Vector3 lowerCenterAnchor;
		private Vector3 lowerRightAnchor;
		
		
		public Anchor anchor;
		public Vector2 offset = Vector2.zero;
		public ScaledTk2dCamera tk2dCamera;
		public Camera mainCamera;
		
		
		private Transform _transform;
		private Vector3 position;
		private Vector3 anchoredPosition;
		

	
		private void Awake() 
		{
			_transform = transform;
		}
		
		
		private void Start()
		{
			position = _transform.localPosition;
			anchoredPosition = Vector3.zero;

			// The origin is the lower-left corner and y grows upward, so the upper anchors sit at
			// resolution.y.
			upperLeftAnchor = new Vector3(0.0f, tk2dCamera.resolution.y, position.z);
			upperCenterAnchor = new Vector3(tk2dCamera.resolution.x / 2.0f, tk2dCamera.resolution.y, position.z);
			upperRightAnchor = new Vector3(tk2dCamera.resolution.x, tk2dCamera.resolution.y, position.z);
			middleLeftAnchor = new Vector3(0.0f, tk2dCamera.resolution.y / 2.0f, position.z);
			middleCenterAnchor = new Vector3(tk2dCamera.resolution.x / 2.0f, tk2dCamera.resolution.y / 2.0f, position.z);
			middleRightAnchor = new Vector3(tk2dCamera.resolution.x, tk2dCamera.resolution.y / 2.0f, position.z);
			lowerLeftAnchor = new Vector3(0.0f, 0.0f, position.z);
			lowerCenterAnchor = new Vector3(tk2dCamera.resolution.x / 2.0f, 0.0f, position.z);
			lowerRightAnchor = new Vector3(tk2dCamera.resolution.x, 0.0f, position.z);

			// Placement happens only here, so changing anchor, offset or the camera resolution
			// later has no effect until UpdateTransform runs again.
			UpdateTransform();
		}
		
		
		private void UpdateTransform()
		{
			// Both camera references must be set; otherwise the object stays where it was.
			if(tk2dCamera != null && mainCamera != null)
			{
				position = _transform.localPosition;
				anchoredPosition = Vector3.zero;

				switch(anchor)
				{
					case Anchor.UpperLeft:
						anchoredPosition = upperLeftAnchor;
						break;
						
					case Anchor.UpperCenter:
						anchoredPosition = upperCenterAnchor;
						break;
						
					case Anchor.UpperRight:
						anchoredPosition = upperRightAnchor;
						break;
						
					case Anchor.MiddleLeft:
						anchoredPosition = middleLeftAnchor;
						break;
						
					case Anchor.MiddleCenter:
						anchoredPosition = middleCenterAnchor;
						break;
						
					case Anchor.MiddleRight:
						anchoredPosition = middleRightAnchor;
						break;
						
					case Anchor.LowerLeft:
						anchoredPosition = lowerLeftAnchor;
						break;
						
					case Anchor.LowerCenter:
						anchoredPosition = lowerCenterAnchor;
						break;
						
					case Anchor.LowerRight:
						anchoredPosition = lowerRightAnchor;
						break;
				}
				
				// With a 960 by 640 resolution, MiddleCenter and an offset of (10, -20) give (490,
				// 300, z).
				_transform.localPosition = anchoredPosition + new Vector3(offset.x, offset.y, 0.0f);
			}
		}
		
		
		private void LateUpdate() 
		{ 
		}
	}
