/// <summary>
/// A scare pattern for one direction: multiplier is added to each room up to extends rooms away;
/// clip is the sprite shown for it in the queue.
/// </summary>
[System.Serializable]
public class AreaOfEffect
{
	public int id;
	public string clip;
	public int extends;
	public int multiplier;
}
