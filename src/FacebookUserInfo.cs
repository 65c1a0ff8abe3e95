/// <summary>
/// A Facebook friend on the leaderboard: score is the highest level the friend has reached.
/// </summary>
public class FacebookUserInfo
{
	public string userId;
	public string name;
	public int score;
	public int rank;
}
