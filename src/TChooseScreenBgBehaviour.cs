/*
 * Fills a 20-by-10 background grid with two tile brushes in a checkerboard each time the object is
 * enabled. The tile system is added once in Awake, while init loads both brushes from TileBrushes
 * and paints nothing if either one comes back null.
 */
using UnityEngine;
using Rotorz.Tile;

public class TChooseScreenBgBehaviour : MonoBehaviour 
{
	private const float TILE_WIDTH 			= 207;
	private const float TILE_HEIGHT 		= 197;
	private const float TILE_DEPTH 			= 1;
	private const int COLUMNS				= 20;
	private const int ROWS					= 10;
	
	private const string BRUSH_PATH			= "TileBrushes/";

	
	private Brush _patternOne;
	private Brush _patternTwo;
	private TileSystem 						_tileSystem;
	
	private int _columns 					= COLUMNS;
	private int _rows						= ROWS;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Awake() 
	{
		_tileSystem = gameObject.AddComponent<TileSystem>();
	}
	
	void OnEnable()
	{
		init();
	}
	
	void OnDisable()
	{
	}

	private void init()
	{
		_patternOne 		= AssetLoaderUtil.LoadTileBrush(BRUSH_PATH + "TCScreenPatternOne");
		_patternTwo 		= AssetLoaderUtil.LoadTileBrush(BRUSH_PATH + "TCScreenPatternTwo");
		
		// The grid size comes from the constants, while the loops below read _rows and _columns,
		// which start equal to them.
		_tileSystem.CreateSystem(TILE_WIDTH, TILE_HEIGHT, TILE_DEPTH, ROWS, COLUMNS, 30, 30);
		
		int toggle = 0;
		if(_patternOne != null && _patternTwo != null)
		{
			for(int row = 0; row < _rows; row ++)
			{
				for(int column = 0; column < _columns; column ++)
				{
					switch(toggle)
					{
						case 0:
							_patternOne.Paint(_tileSystem, row, column);
							toggle = 1;
							break;
					
						case 1:
							_patternTwo.Paint(_tileSystem, row, column);
							toggle = 0;
							break;
					}
				}
				
				// Flips the toggle at the end of each row. With 20 columns the toggle is back to 0
				// after a row, so the flip makes row 0 start with pattern one and row 1 with
				// pattern two.
				switch(toggle)
				{
					case 0:
						toggle = 1;
						break;
						
					case 1:
						toggle = 0;
						break;
				}
			}
		}	
	}
}
