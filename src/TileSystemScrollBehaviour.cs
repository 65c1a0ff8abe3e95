/*
 * Scrolls a row of tiles horizontally by touch drag, keeping it between two bound objects and
 * lighting glow bars at the edges. A press that raycasts onto this object or a tile icon sets
 * isTouchTiles, which gates all drag handling. OnDrag moves the row by the scaled delta and keeps
 * the raw delta as inertia, and OnDragEnd starts a coast for fast drags. Update advances the
 * coast, stops it at an edge and fades the bars after release. Width must be set from outside, and
 * GET_MORE with state POPUP stops drag moves.
 */
using UnityEngine;

public class TileSystemScrollBehaviour : MonoBehaviour

{
	const float GRID_DRAG_SPEED = 2.5f;
	const float BAR_REDUCE_SPEED = 0.04f;
	/// <summary>
	/// These statics are shared by all instances. OnEnable copies the store or talisman pair into
	/// the padding fields, so a change applies on the next enable.
	/// </summary>
	public static float TALISMAN_PADDING_LEFT = 100f;
	public static float TALISMAN_PADDING_RIGHT = 350f;
	public static float STORE_PADDING_LEFT = 650f;
	public static float STORE_PADDING_RIGHT = 200f;
	Vector3 newPos = new Vector3(0,0,0);
	Color newColor = new Color(1,1,1,1);
	float prevDragPos = 0;
	
	private bool hasInertia = false; //move cotroller has inertia if no dragging but still moving
	private bool isDragEnd = false;
	private bool pastCollideLeft = false;
	private bool pastCollideRight = false;
	private bool isTouchTiles = false;
	private float inertia = 0; //determines how fast the movement is based on input.delta
	private float endDragSpeed = 0; // determines how fast the grid is moving after touch is released

	//check collisions with screen edges
	private bool isCollideLeft = false;
	private bool isCollideRight = false;

	//boundaries vars
	private GameObject container;
	private tk2dSprite scrollLimitBarLeft;
	private tk2dSprite scrollLimitBarRight;
	public GameObject leftBound;
	public GameObject rightBound; 
	public bool isStore = false;
	
	/// <summary>
	/// width is the row's extent, set only through Width. leftX and rightX are recomputed on each
	/// drag from the bound objects' local x plus or minus padding.
	/// </summary>
	private float width = 0;
	private float leftX = 0;
	private float rightX = 0;
	private float newAlpha;
	private float paddingLeft;
	private float paddingRight;

	private TalismanChooseScreenBehaviour.STATE _tScreenState = TalismanChooseScreenBehaviour.STATE.OFF;
	private float _heightToWidth;
	
	void Awake()
	{
		
	}

	void OnEnable()
	{
		if(isStore)
		{
			paddingLeft = STORE_PADDING_LEFT;
			paddingRight = STORE_PADDING_RIGHT;
		}
		else
		{
			paddingLeft = TALISMAN_PADDING_LEFT;
			paddingRight = TALISMAN_PADDING_RIGHT;
		}
		Gesture.onDraggingE += OnDrag;
		Gesture.onDraggingEndE += OnDragEnd;
		Gesture.onUpE += OnUp;
		Messenger<TalismanChooseScreenBehaviour.STATE>.AddListener( "GET_MORE", disableMe);

		// Height over width, so the drag step GRID_DRAG_SPEED/_heightToWidth shrinks on taller
		// screens; at 1920x1080 a 10 px delta moves about 14 units.
		_heightToWidth = (float)Screen.height/(float)Screen.width;
	}

	void OnDisable()
	{
		Gesture.onDraggingE -= OnDrag;
		Gesture.onDraggingEndE -= OnDragEnd;
		Gesture.onUpE -= OnUp;
		Messenger<TalismanChooseScreenBehaviour.STATE>.RemoveListener( "GET_MORE", disableMe);
	}
	

	// Use this for initialization
	void Start () 
	{
		// The bars are found once by name, and Update and OnDrag use them without null checks, so
		// both objects must exist.
		scrollLimitBarLeft = GameObject.Find("ScrollLimitGlowBarLeft").GetComponent<tk2dSprite>();
		scrollLimitBarRight = GameObject.Find("ScrollLimitGlowBarRight").GetComponent<tk2dSprite>();
	}

	void OnDown(Vector2 e)
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

		// A press decides whether dragging applies; a press off the tiles leaves isTouchTiles
		// unchanged.
		if(Input.GetMouseButtonDown(0))
		{
			CheckTouchTalismans(Input.mousePosition);
		}
		//boundaries
		if(isDragEnd)
		{
			reduceBoundaryBar(scrollLimitBarLeft);
			reduceBoundaryBar(scrollLimitBarRight);
			if(scrollLimitBarLeft.color.a <= 0)
			{
				if(scrollLimitBarRight.color.a <= 0)
				{
					isDragEnd = false;
					pastCollideRight = false;
					pastCollideLeft = false;
				}
			}
		}

		//inertia
		if(hasInertia)
		{
			float curPos = base.transform.position.x;

			// Reaching an edge during the coast stops it and lights that edge's bar at full alpha.
			if(isTouchTiles)
			{
				if(isCollideLeft)
				{
					hasInertia = false;
					newColor.a = 1;
					scrollLimitBarLeft.color = newColor;
				}
				else if (isCollideRight)
				{
					hasInertia = false;
					newColor.a = 1;
					scrollLimitBarRight.color = newColor;
				}
			}
			isDragEnd = true;
			// endDragSpeed starts at 1.5 and drops 0.1 per frame, so a coast lasts about 15
			// frames. With inertia 10 the steps are 15 units, then 14, and so on.
			if(endDragSpeed >= 0.1f)
			{
				if(inertia > 0 && !isCollideLeft)
				{
					curPos = curPos + endDragSpeed * inertia;
				}
				else if(inertia < 0 && !isCollideRight)
				{
					curPos = curPos + endDragSpeed * inertia;
				}
				endDragSpeed -= 0.1f;
				checkOutOfBounds(curPos);
				// An out-of-bounds position snaps to the limit: leftX + width on the left, rightX
				// on the right.
				if(isCollideLeft)
				{
					curPos = leftX + width;
				}
				if(isCollideRight)
				{
					curPos = rightX;
				}

				
				newPos.Set(curPos, base.transform.position.y, base.transform.position.z);
				
				base.transform.position = newPos;
			}
			else
			{
				hasInertia = false;
				isTouchTiles = false;
			}
		}
	}

	void CheckTouchTalismans(Vector3 e)
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(e);
		bool isCollide = Physics.Raycast(ray, out hit, 3000);
		if(isCollide)
		{
			// A hit counts on this object or any object with the tile icon tag, within 3000 units
			// of the main camera.
			if(hit.transform.gameObject == base.gameObject || hit.transform.gameObject.tag == MenuTileSystemBehaviour.TILESYSTEM_ICON_TAG)
			{
				isTouchTiles = true;
			}
		}
	}

	void OnUp(Vector2 e)
	{
		isDragEnd = true;
	}

	void OnDrag(DragInfo e)
	{
		
		//drag interia
		hasInertia = false;
		if(isTouchTiles)
		{
			if(e.delta.x > 0)
			{
				if(isCollideLeft)
				{
					newColor.a = 1;
					scrollLimitBarLeft.color = newColor;
					pastCollideLeft = true;
				}
				if(pastCollideRight)
				{
					isDragEnd = true;
				}
			}
			if(e.delta.x < 0)
			{
				if(isCollideRight)
				{
					newColor.a = 1;
					scrollLimitBarRight.color = newColor;
					pastCollideRight = true;
				}
				if(pastCollideLeft)
				{
					isDragEnd = true;
				}
			}
			// Moves are skipped while GET_MORE last reported POPUP, though the edge-bar flags
			// above still update.
			if(_tScreenState != TalismanChooseScreenBehaviour.STATE.POPUP)
			{
				leftX = leftBound.transform.localPosition.x + paddingLeft;
				rightX = rightBound.transform.localPosition.x - paddingRight;
				
				float curPos = base.transform.position.x;
				// inertia stays 1 when no move happens, such as a drag further into an edge, so
				// OnDragEnd starts no coast.
				inertia = 1;
				
				if(e.delta.x > 0 && !isCollideLeft)
				{
					curPos = curPos + (GRID_DRAG_SPEED/_heightToWidth) * e.delta.x;
					// inertia keeps the raw pixel delta, not the scaled move.
					inertia = e.delta.x;
				}
				else if(e.delta.x < 0 && !isCollideRight)
				{
					curPos = curPos + (GRID_DRAG_SPEED/_heightToWidth) * e.delta.x;
					inertia = e.delta.x;
				}
			
				checkOutOfBounds(curPos);
				if(isCollideLeft)
				{
					curPos = leftX + width;
				}
				if(isCollideRight)
				{
					curPos = rightX;
				}
				newPos.Set(curPos, base.transform.position.y, base.transform.position.z);
				
				base.transform.position = newPos;
			}
		}
	}

	void OnDragEnd (Vector2 e)
	{
		// Only a last delta beyond 3 pixels either way coasts. A slower release clears
		// isTouchTiles, so the next drag needs a new press on the tiles.
		if(inertia > 3 || inertia < -3)
		{
			if(isTouchTiles)
			{
				hasInertia = true;
				endDragSpeed = 1.5f;
			}
		}
		else
		{
			isTouchTiles = false;
		}
	}

	public float Width
	{
		set 
		{
			width = value;
		}
	}

	public bool IsTouchTiles
	{
		get {return isTouchTiles;}
	}

	/// <summary>
	/// Stores the state GET_MORE carries; only POPUP blocks drag moves.
	/// </summary>
	void disableMe(TalismanChooseScreenBehaviour.STATE state)
	{
		_tScreenState = state;
	}

	void reduceBoundaryBar(tk2dSprite bar)
	{
		// The check passes at exactly zero, so alpha can step below zero, and Update therefore
		// tests for at or below zero.
		if(bar.color.a >= 0.0f)
		{
			newColor = bar.color;
			newColor.a = newColor.a - BAR_REDUCE_SPEED;
			bar.color = newColor;
		}
	}

	void checkOutOfBounds(float posX)
	{
		// posX is the row's right end and posX - width its left end. Example: leftX 100, width 500
		// and posX 700 give a left end of 200, past 100, so isCollideLeft is set. Left is tested
		// first, so at most one flag is set.
		float curPos = posX - width;
		float maxRight = posX;
		isCollideLeft = false;
		isCollideRight = false;
		if (curPos > leftX)
		{
			isCollideLeft = true;
		}

		else if (maxRight < rightX)
		{
			isCollideRight = true;
		}
	}
}
