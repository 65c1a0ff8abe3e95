/*
 * On Start, paints a fixed six-tile row on a new TileSystem: a left cap at column 0, middle tiles
 * at 1 through 4, and a right cap at 5.
 */
using UnityEngine;
using Rotorz.Tile;


public class StoreTileBehaviour : MonoBehaviour 
{
    public Brush middle;
    public Brush right;
    public Brush left;

	// ---------------------------------------------
	// Start:
	// ---------------------------------------------
    void Start()
    {
        TileSystem tileSystem = gameObject.AddComponent<TileSystem>();
        tileSystem.CreateSystem(550, 825, 0, 1, 6, 30, 30);

        left.Paint(tileSystem, 0, 0);
        for (int ii = 1; ii < 5; ii++)
        {
            middle.Paint(tileSystem, 0, ii);
        }
        right.Paint(tileSystem, 0, 5);
    }
}
