using UnityEngine;

public class GameCameraBehaviour : MonoBehaviour
{
	public static iTween.EaseType CAMERA_EASETYPE = iTween.EaseType.easeInOutCubic;
	
	private Vector3 _startPosition;
	private Vector3 _targetPosition;
	//spot where the stomp animation starts that must be returned to
	private Vector3 _stompStartPosition;

	private bool movingUpRow;
	public float speed = 10f;

	//used with the queue
	private bool lookingToMove;
	private bool queueMoving;


	// Use this for initialization
	private void Awake () 
	{
		Messenger.AddListener("SCROLL_TO_BOTTOM", OnMoveToBottom);
		Messenger<float>.AddListener("CHANGE_POSITION", OnChangePosition);
		Messenger.AddListener("QUEUE_MOVING", OnQueueMoving);
		Messenger.AddListener("QUEUE_MOVED", OnQueueMoved);
		Messenger.AddListener("NEXT_ROW", OnMoveNextRow);
		
		// Listeners reacting to this are already subscribed, except EFFECT_STOMP.
		Messenger.Broadcast("CAMERA_READY", MessengerMode.DONT_REQUIRE_LISTENER);

		//set up the stomp monster effect
		Messenger.AddListener("EFFECT_STOMP", OnStomp);
	}
	
	private void Start () 
	{
		
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
		Messenger.RemoveListener("SCROLL_TO_BOTTOM", OnMoveToBottom);
		Messenger<float>.RemoveListener("CHANGE_POSITION", OnChangePosition);
		Messenger.RemoveListener("QUEUE_MOVING", OnQueueMoving);
		Messenger.RemoveListener("QUEUE_MOVED", OnQueueMoved);
		Messenger.RemoveListener("NEXT_ROW", OnMoveNextRow);
		
		Messenger.RemoveListener("EFFECT_STOMP", OnStomp);
	}


	// Update is called once per frame
	private void Update () 
	{
		
	}
	
	
	//occurs when the first queue row is about to move up
	private void OnQueueMoving()
	{
		queueMoving = true;
	}
	
	//occurs when the first qeueue row finished moving up
	private void OnQueueMoved()
	{
		queueMoving = false;
		
		//check to see if the camera should move up to match the queue
		if (lookingToMove)
		{
			MoveToNextRow();
		}
	}
	
	//occurs when the user successfully goes to the next row
	private void OnMoveNextRow()
	{
		lookingToMove = true;
		// While the queue row is still moving, the move waits and OnQueueMoved starts it;
		// lookingToMove stays set until the camera arrives.
		if (!queueMoving)
		{
			MoveToNextRow();
		}
	}
	
	
	//move the camera up to the next row
	private void MoveToNextRow()
	{
		GameModel.Instance.movingCamera = true;
		movingUpRow = true;
		// This speed is never restored here, so later CHANGE_POSITION moves also take 0.5.
		speed = 0.5f;
		
		//increment bottom row so that the next one will be lower
		LevelTileSystemManager.Instance.BottomRow++;
		
		//darken the prev row
		LevelTileSystemManager.Instance.DarkenRow();
		
		//move to the next position
		var yPosition = GetCameraPositionForTile(LevelTileSystemManager.Instance.BottomRow);
		OnChangePosition(yPosition);
	}
	
	//when the camera should move to the bottom (when the game starts)
	private void OnMoveToBottom()
	{
		//when moving through the levels, the camera already starts at the bottom
		var startPos = transform.position;
		startPos.y = GetCameraPositionForTile(LevelTileSystemManager.Instance.BottomRow) + -50;
		transform.position = startPos;
		
		_stompStartPosition = transform.position;
	}
	
	private void OnChangePosition(float yPosition)
	{
		_startPosition = transform.position;
		// This is the same -50 offset used by OnMoveToBottom, so both land at matching heights.
		_targetPosition = new  Vector3(_startPosition.x, yPosition - 50, _startPosition.z);
		
		// The distance the camera moves, which the panning scenery follows.
		var camYDistance = _targetPosition.y - _startPosition.y;
		
		gameObject.MoveTo(_targetPosition, speed, CAMERA_EASETYPE, "OnCameraPositionChanged");

		Messenger<float, float>.Broadcast("CAMERA_MOVING", camYDistance, speed, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	//callback for when the move is complet
	private void OnCameraPositionChanged()
	{
		// Moves started through CHANGE_POSITION also call back here, but only row moves do this
		// bookkeeping.
		if (movingUpRow)
		{
			//move the row up after darkening to add new row
			LevelTileSystemManager.Instance.MoveRowUp();
			
			GameModel.Instance.movingCamera = false;
			movingUpRow = false;
			lookingToMove = false;

			//reset the start pos of the camera to the new position (since it goes up after each move)
			_stompStartPosition = transform.position;
			
			// BottomRow must be a valid index into rows at this point.
			ScoreManager.CheckScore(GameModel.Instance.rows[LevelTileSystemManager.Instance.BottomRow]);
			
			Messenger.Broadcast("CAMERA_MOVE_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);

			if (!GameModel.Instance.rows[LevelTileSystemManager.Instance.BottomRow].completed)
			{
				Messenger.Broadcast(MultiplierEffectBehaviour.ANIMATE_MULTIPLIER_END, MessengerMode.DONT_REQUIRE_LISTENER);
			}
		}
	}
	
	private float GetCameraPositionForTile(int tileSystemIndex)
	{
		var tileSystem = LevelTileSystemManager.Instance.GetTileSystem(tileSystemIndex, "RoomLayer");
		
		//move the camera up to the next row (take half the tile height to flip to the middle between rows
		var yPosition = tileSystem.transform.position.y - (LevelTileSystemManager.Instance.TileHeight + LevelTileSystemManager.Instance.TileHeight/2.75f);
		return yPosition;
	}
	
	private void OnStomp()
	{
		var camPos = new Vector3(transform.localPosition.x, GiantMonsterEffectBehaviour.STOMP_DISTANCE, 0);
		
		gameObject.ShakePosition(camPos, GiantMonsterEffectBehaviour.STOMP_SPEED, true, "y");
	}
}
