/*
 * Moves a highlighted cell around the TileSystem on this object in response to broadcast axis and
 * button messages, so the grid can be driven without a mouse. Awake subscribes the handlers and
 * highlights the starting cell. Each axis handler checks bounds, starts a short cooldown that
 * Update clears, and calls SelectCell, which swaps the sprites of the old and new tiles. The A
 * button broadcasts the highlighted tile's world position as INPUT_CELL_SELECTED. GAME_OVER or
 * disabling unsubscribes the handlers.
 */
using UnityEngine;
using Rotorz.Tile;

public class ControllerGrid : MonoBehaviour {

    private TileSystem _tileSystem;
    private int _currentRow;
    /// <summary>
    /// Column starts at 1 because the X handler never lets the column drop below 1.
    /// </summary>
    private int _currentColumn = 1;
    private int _maxRows;
    /// <summary>
    /// Holds columns minus one, so the highest reachable column is columns minus two.
    /// </summary>
    private int _maxColumns;

    public bool enable = true;

    private bool enableYAxis = true;
    private bool enableXAxis = true;
    private float xAxisStartTime = -1;
    private float yAxisStartTime = -1;
    /// <summary>
    /// Seconds an axis stays locked after a move, so a held stick steps one cell per 0.2 s instead
    /// of one cell per message.
    /// </summary>
    private float axisWaitTime = 0.2f;
    private bool gameRunning = true;

	// Use this for initialization
	private void Awake () {
        if(enable)
        {
            _tileSystem = GetComponent<TileSystem>();
            _maxRows = _tileSystem.rows;
            _maxColumns = _tileSystem.columns - 1;
            Messenger.AddListener("GAME_OVER", OnGameOver);
            Messenger<float>.AddListener("INPUT_X_AXIS", OnXAxisChange);
            Messenger<float>.AddListener("INPUT_Y_AXIS", OnYAxisChange);
            Messenger.AddListener("INPUT_A_BUTTON", OnAButtonPress);
            // Row 0, column 1 equals the current cell, so SelectCell skips un-highlighting and
            // only marks this tile as selected.
            SelectCell(_currentRow, _currentColumn);
            
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
	
    private void OnDisable()
    {
        OnGameOver();
    }

	// Update is called once per frame
	private void Update () 
    {
        if (!enableXAxis && Time.time - xAxisStartTime > axisWaitTime)
        {
            enableXAxis = true;
        }
        if (!enableYAxis && Time.time - yAxisStartTime > axisWaitTime)
        {
            enableYAxis = true;
        }
	}

    private void OnXAxisChange(float axis)
    {
        if (enableXAxis)
        {
            // A positive X value moves left. With 7 columns, _maxColumns is 6, so the column
            // ranges from 1 to 5.
            if (axis > 0 && _currentColumn - 1 > 0)
            {
                enableXAxis = false;
                xAxisStartTime = Time.time;
                SelectCell(_currentRow, _currentColumn - 1);
            }
            else if (axis < 0 && _currentColumn + 1 < _maxColumns)
            {
                enableXAxis = false;
                xAxisStartTime = Time.time;
                SelectCell(_currentRow, _currentColumn + 1);
            }
        }
    }

    private void OnYAxisChange(float axis)
    {
        if (enableYAxis)
        {
            // A positive Y value moves to the previous row, and rows range from 0 to rows minus
            // one.
            if (axis > 0 && _currentRow - 1 > -1)
            {
                enableYAxis = false;
                yAxisStartTime = Time.time;
                SelectCell(_currentRow - 1, _currentColumn);
            }
            else if(axis < 0 && _currentRow + 1 < _maxRows)
            {
                enableYAxis = false;
                yAxisStartTime = Time.time;
                SelectCell(_currentRow + 1, _currentColumn);
            }
        }
    }
    private void OnAButtonPress()
    {
        Vector3 pos = _tileSystem.GetTile(_currentRow, _currentColumn).gameObject.transform.position;
        // Passing false tells the receiver to cast its ray straight from this world position
        // instead of from a screen point.
        Messenger<Vector3, bool>.Broadcast("INPUT_CELL_SELECTED", pos, false, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void OnGameOver()
    {
        Messenger.RemoveListener("GAME_OVER", OnGameOver);
        Messenger<float>.RemoveListener("INPUT_X_AXIS", OnXAxisChange);
        Messenger<float>.RemoveListener("INPUT_Y_AXIS", OnYAxisChange);
        Messenger.RemoveListener("INPUT_A_BUTTON", OnAButtonPress);
    }

    private void SelectCell(int row, int column)
    {
        
        // The old tile is restored before the indices move; otherwise the previous cell would stay
        // highlighted.
        if (row != _currentRow || column != _currentColumn)
        {
            tk2dSprite spr = _tileSystem.GetTile(_currentRow, _currentColumn).gameObject.GetComponent<tk2dSprite>();
            spr.spriteId = spr.GetSpriteIdByName("GridNormal");
        }

        _currentRow = row;
        _currentColumn = column;
        tk2dSprite sprite = _tileSystem.GetTile(_currentRow, _currentColumn).gameObject.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName("GridSelect");

    }
}
