using System.Collections.Generic;

/// <summary>
/// One level, read from JSONAssets/levels/hotel{H}/level{N}. objective is an ObjectivesManager.TYPES
/// name; queueOrder lists visitor ids to hand out in turn (null for a random queue); the
/// *TypeFrequency maps (visitor id → probability) replace the packs' baseProbability for that type.
/// </summary>
public class LevelVO
{
	public int levelNumber;
	public string objective;
	public int totalFloors;
	public int[] chunks;
	public int currentChunkIndex;
	public int baseFloorValue;
	public int characterPack;
	public int tutorialID = -1;
	public bool enableScareMeter;
	public int rank1Score;
	public int rank2Score;
	public int rank3Score;
	public int timeLimit;
	public int turnLimit;
	public int targetScore;
	public int[] queueOrder;
	public float ghostFrequency;
	public float investigatorFrequency;
	public Dictionary<string, float> guestTypeFrequency;
	public Dictionary<string, float> ghostTypeFrequency;
	public Dictionary<string, float> investigatorTypeFrequency;
}
