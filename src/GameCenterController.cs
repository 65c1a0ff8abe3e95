/// <summary>
/// Lazily created singleton holding Game Center flags, whose public operations are all empty stubs
/// that do nothing when called.
/// </summary>
public class GameCenterController
{
	private bool _achievementsRequested;
	
	public bool achievementsRequested{
		get{ return _achievementsRequested; }
		set{
			_achievementsRequested = value;
		}
	}

	private bool _loggedIn;
	/// <summary>
	/// loggedIn has no setter and nothing here assigns _loggedIn, so it reads false.
	/// </summary>
	public bool loggedIn{
		get{ return _loggedIn; }
	}

    private GameCenterController()
    { }
    private static GameCenterController instance;
    public static GameCenterController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameCenterController();
            }
            return instance;
        }
    }

    public void Init() { }
    public void Show() { }
	public void ShowGameCenterFull () { }
    public void GetAchievement(string achievement) { }
	public void PostScore(int highscore) { }

	
}
