using UnityEngine;

// - This class is intended to determine the probablility that the
// 		next visitor to arrive is an agent/detective
// - Using an 'AnimationCurve' will simplify design
public class DifficultyCurve : MonoBehaviour
{
	public AnimationCurve investigatorFrequency;
	private float maxDifficultyInMoves = 1000;//When the max amount of agent spawns.
	
	// ------------------------------------------
	// Start:
	// ------------------------------------------
	void Start ()
	{
	}
	
	// ------------------------------------------
	// Update:
	// ------------------------------------------
	void Update ()
	{
	}

    /// <summary>
    /// The move count is normalised against 1000 moves, so the curve's x from 0 to 1 spans the
    /// design range; beyond that the curve's wrap mode decides the result.
    /// </summary>
    public float GetInvestigatorFrequency(int numberOfMoves)
    {
        return this.investigatorFrequency.Evaluate(numberOfMoves / maxDifficultyInMoves);
    }
}
