/*
 * Wraps the Prime31 Android Facebook plugin in a lazily created singleton that logs in, extends
 * the access token, reads the user's id and friends' scores, and posts scores, achievements and
 * feed shares. It reports progress through Messenger broadcasts. Plugin events and request
 * callbacks drive it: an opened session leads to token extension, then loggedInActions, then the
 * app access token, the user id and the score list. Flags carry state between these callbacks, so
 * a share requested before login or before publish permission is granted is retried once that
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Prime31;

public class FacebookController
{
    const string APP_SECRET = "YOUR_FACEBOOK_APP_SECRET";
    const string APP_ID = "YOUR_FACEBOOK_APP_ID";

    const string SHARE_MESSAGE = "";
    const string SHARE_NAME = "Spook-tacular!";
    const string ACHIEVEMENT_URL = "http://www.game-site.example/achievements/";
    const string SHARE_LINK = "http://www.game-site.example/share";
    const string SHARE_IMAGE_LINK = "http://www.game-site.example/hhAppIcon.png";

    /// <summary>
    /// Read permissions are requested at Login. Publish permissions are checked before a share is
    /// posted and requested when missing.
    /// </summary>
    readonly string[] readPermissions = new string[] { "email", "user_games_activity", "friends_games_activity" };
    readonly string[] publishPermissions = new string[] { "publish_actions" };

    /// <summary>
    /// Null until extendedResult stores the plugin's answer. sessionOpened uses it to choose
    /// between extending the token and running loggedInActions.
    /// </summary>
    private System.DateTime? tokenExpiryDate;
    private bool fbInitialized = false;
    private bool isLoggedIn = false;
    private bool sharedScore = false;
    private bool getScores;
    private bool postScore;
    private bool needsAchSync = false;
    private bool sessionOpen = false;

    private int score;
    private string userId = string.Empty;

    private IList fbUsers;
    /// <summary>
    /// Friends grouped by the level stored as their score. GetAllUsers rebuilds it and
    /// GetFriendsForLevel reads it.
    /// </summary>
    private Dictionary<int, List<FacebookUserInfo>> allUsers = new Dictionary<int, List<FacebookUserInfo>>();

    private FacebookUserBehaviour[] Players;

    /// <summary>
    /// Private so that instances come only from Instance. The plugin event handlers are attached
    /// here, so this class does not handle events raised before the first Instance access.
    /// </summary>
    private FacebookController()
    {

        FacebookManager.sessionOpenedEvent += sessionOpened;
        FacebookManager.reauthorizationSucceededEvent += reAuthSucceeded;
        FacebookManager.loginFailedEvent += loginFailed;
    }

    #region FB FUNCTIONS

    /// <summary>
    /// Callback of the "me" graph request made in accessTokenRetrieved. On success it stores the
    /// user's id, which GetAllUsers uses to leave the player out of the friend lists. It then marks
    /// Facebook as initialized and requests the score list.
    /// </summary>
    void userIdRetrieved(string error, object result)
    {
        if (error != null)
        {
            Debug.Log(error + "retrieve user id error -------------------------------");
        }
        else
        {
            var resultsDict = result as IDictionary;

            userId = resultsDict["id"].ToString();
            fbInitialized = true;
            Messenger.Broadcast("FACEBOOK_INITIALIZED", MessengerMode.DONT_REQUIRE_LISTENER);

            Facebook.instance.getScores(APP_ID, scoresRetrieved);
        }

    }

    /// <summary>
    /// On success the response's data list becomes fbUsers and is regrouped before
    /// FB_SCORES_RETRIEVED is broadcast, so listeners can call GetFriendsForLevel straight away.
    /// </summary>
    void scoresRetrieved(string error, object result)
    {
        if (error != null)
        {
            Debug.Log(error + "get scores error -------------------------------");
        }
        else
        {
            IDictionary resultsDict = result as IDictionary;
            fbUsers = resultsDict["data"] as IList;

            GetAllUsers();
            Messenger.Broadcast("FB_SCORES_RETRIEVED", MessengerMode.DONT_REQUIRE_LISTENER);
        }

    }

    /// <summary>
    /// Clears allUsers and refills it from fbUsers, keyed by score, skipping the entry with the
    /// player's own id. int.Parse throws on a score that is not an integer.
    /// </summary>
    void GetAllUsers()
    {
        allUsers.Clear();

        foreach (IDictionary entry in fbUsers)
        {
            FacebookUserInfo userInfo = new FacebookUserInfo();

            var fbUserInfo = entry["user"] as IDictionary;
            int rawScore = int.Parse(entry["score"].ToString());
            // A score outside 1 to the number of levels is treated as level 1. With 60 levels, a
            // score of 0 or 75 becomes 1, while 12 stays 12.
            if (rawScore <= 0 || rawScore > PlayerProfileModel.Instance.levels.levelInfo.Length)
            {
                rawScore = 1;
            }

            userInfo.userId = fbUserInfo["id"].ToString();
            userInfo.name = fbUserInfo["name"].ToString();
            userInfo.score = rawScore;
            userInfo.rank = 0;

            if (userInfo.userId != userId)
            {

                // Friends at the same level share one list, which the first friend found at that
                // level creates.
                if (allUsers.ContainsKey(userInfo.score))
                {
                    allUsers[userInfo.score].Add(userInfo);
                }
                else
                {
                    List<FacebookUserInfo> users = new List<FacebookUserInfo>();
                    users.Add(userInfo);

                    allUsers.Add(userInfo.score, users);
                }
            }
        }

    }

    void scorePosted(bool isPosted)
    {
    }

    /// <summary>
    /// Callback of extendAccessToken. With no date, the UI is asked to connect. With a date,
    /// sessionOpened runs again, sees the stored date and goes on to loggedInActions.
    /// </summary>
    void extendedResult(System.DateTime? date)
    {
        tokenExpiryDate = date;
        if (!date.HasValue)
        {
			Debug.Log ("--------------------------------- date null");
            Messenger.Broadcast("CONNECT_TO_FACEBOOK", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Debug.Log("--------------------------------- date not null");
            sessionOpened();
        }
    }
    #endregion

    #region EVENT DELEGATES

    /// <summary>
    /// Handles the plugin's session-opened event and is also called from extendedResult and init.
    /// The first time, it extends the token. Once tokenExpiryDate is set, it goes straight to
    /// loggedInActions, so the date check keeps the two methods from calling each other forever.
    /// </summary>
    void sessionOpened()
    {

        if (!this.tokenExpiryDate.HasValue)
        {
            Debug.Log("------------------------------------------------------------------------------ token expiry date  null ------------------------------");
            Facebook.instance.extendAccessToken(APP_ID, APP_SECRET, extendedResult);
        }
        else
        {
            Debug.Log("----------------------------------------------- token expiry date not null " + tokenExpiryDate.ToString());
            loggedInActions();
        }

        Debug.Log("------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------SESSION VALID----------------------------------------------------------------------------");
    }

    /// <summary>
    /// After publish reauthorization, the granted permissions are reloaded from the server, and
    /// permissionsRetrieved then resumes any pending share.
    /// </summary>
    void reAuthSucceeded()
    {
        Debug.Log("----------------------------------------------------PUBLISH REAUTH SUCEEDED");
        Facebook.instance.getSessionPermissionsOnServer(permissionsRetrieved);
    }

    /// <summary>
    /// Clears both login flags. Only a user cancel also broadcasts PREVENT_FAIL_PROMPT, which goes
    /// out before FB_INIT_FAILED; FB_INIT_FAILED is sent for every failure.
    /// </summary>
    void loginFailed(P31Error obj)
    {
        isLoggedIn = false;
        fbInitialized = false;
		if(obj.message == "User canceled log in."){
			Messenger.Broadcast ("PREVENT_FAIL_PROMPT", MessengerMode.DONT_REQUIRE_LISTENER);
		}
        Messenger.Broadcast("FB_INIT_FAILED", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Starts two independent requests: the user id, which continues the login chain, and the
    /// session permissions, which only fill permissionsGranted.
    /// </summary>
    void accessTokenRetrieved(string token)
    {
        Facebook.instance.graphRequest("me", HTTPVerb.GET, userIdRetrieved);
        Facebook.instance.getSessionPermissionsOnServer(permissionsRetrievedFromStart);

    }

    void achievmentRegistered(string error, object result)
    {
        if (error != null)
        {
            Debug.Log("--------------------------- ACHIEVEMENT ERROR: " + error);
        }
        else
        {
        }

    }

    /// <summary>
    /// Reports the result of the feed post made by ShareLevelScore as a success or failure
    /// broadcast.
    /// </summary>
    void scoreShared(string error, object result)
    {
        if (error != null)
        {
            Debug.LogError("SHARE SCORE ERROR: " + error);
            Messenger.Broadcast("SHARE_SCORE_FAIL", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Messenger.Broadcast("SHARE_SCORE_SUCCESS", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
    #endregion

    /// <summary>
    /// Stores the permissions found at startup but, unlike permissionsRetrieved, does not retry a
    /// pending share.
    /// </summary>
    void permissionsRetrievedFromStart(string result, List<string> permissions)
    {
        permissionsGranted = permissions;
        Debug.Log("PERMISSIONS GRANTED START------------------------------------- " + result + " Share score ? " + sharedScore);

    }

    /// <summary>
    /// Stores the granted permissions. If a share was left pending for lack of permission, it is
    /// retried with the saved score and level.
    /// </summary>
    void permissionsRetrieved(string result, List<string> permissions)
    {

        permissionsGranted = permissions;
        Debug.Log("PERMISSIONS GRANTED ------------------------------------- " + result + " Share score ? " + sharedScore);

        if (sharedScore)
        {
            ShareLevelScore(scoreToShare, levelToShare);
        }
    }

    #region PUBLIC API

    /// <summary>
    /// Score and level of the last share request, kept so the share can be retried after login or
    /// reauthorization.
    /// </summary>
    private int scoreToShare;
    private int levelToShare;
    private List<string> permissionsGranted;

    private static FacebookController instance;

    #region public properities

    public bool UserLoggedIn
    {
        get
        {
            return isLoggedIn;
        }
    }

    public bool isFBInit
    {
        get
        {
            return fbInitialized;
        }
    }


    public bool NeedsAchSync
    {
        get
        {
            return needsAchSync;
        }
    }

    #endregion

    public static FacebookController Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new FacebookController();
            }

            return instance;
        }
    }

    /// <summary>
    /// Runs once the token is usable. It marks the user logged in, starts the app token request
    /// that leads to the user id and scores, and sends a share that was waiting for login.
    /// </summary>
    void loggedInActions()
    {
        isLoggedIn = true;

        Facebook.instance.getAppAccessToken(APP_ID, APP_SECRET, accessTokenRetrieved);

        if (getScores)
        {
            Facebook.instance.getScores(APP_ID, scoresRetrieved);
        }

        if (sharedScore)
        {
            ShareLevelScore(scoreToShare, levelToShare);
        }

        Messenger.Broadcast("HIGHSOCRE", MessengerMode.DONT_REQUIRE_LISTENER);

        getScores = false;

    }

    /// <summary>
    /// Returns true when every publish permission is present. It checks permissionsGranted once
    /// that has been filled, and the live session's permissions before then. If any permission is
    /// missing, it marks the share as pending and starts reauthorization for the everyone audience.
    /// The share then resumes through reAuthSucceeded and permissionsRetrieved.
    /// </summary>
    private bool checkForPublishPermissions()
    {
        bool has_perms = true;
        Debug.Log(" ------------ start of perms check");
        foreach (string permission in publishPermissions)
        {
            if (permissionsGranted != null)
            {
                if (!permissionsGranted.Contains(permission))
                {
                    has_perms = false;
                    Debug.Log("----------- NOT IN LIST");
                }
            }
            else
            {
                if (!FacebookAndroid.getSessionPermissions().Contains(permission))
                {
                    has_perms = false;
                    Debug.Log("----------- NOT IN SESSION");
                }
            }

        }


        if (!has_perms)
        {
            sharedScore = true;
            FacebookAndroid.reauthorizeWithPublishPermissions(publishPermissions, FacebookSessionDefaultAudience.EVERYONE);
        }

        return has_perms;
    }

    /// <summary>
    /// The score argument is not used. Only the level replaces {X} in the localized text, formatted
    /// with the current culture's group separator, so level 1234 gives 1,234 under a comma culture
    /// and level 7 gives 7.
    /// </summary>
    public string constructShareMessage(int score, int level){
    	string message = Strings.Instance.GetString(StringKeys.FACEBOOK[7]);
    	message = message.Replace("{X}", level.ToString("###,##0"));
    	return message;
    }

    /// <summary>
    /// Saves the request and clears the pending flag, which is set again only if the share cannot
    /// go out now. When logged out, it asks the UI to connect and leaves the share pending for
    /// loggedInActions. When a permission is missing, checkForPublishPermissions leaves it pending
    /// for reauthorization.
    /// </summary>
    public void ShareLevelScore(int score, int level)
    {
        scoreToShare = score;
        levelToShare = level;
        sharedScore = false;

        if (isLoggedIn)
        {
            bool has_perms = checkForPublishPermissions();
            Debug.Log("---------------------------------------------------------------------------------------------------Share score clicked success");
            if (has_perms)
            {
                Debug.Log(" has publidh permissions ----------------------");
                string shareContent = constructShareMessage(score, level);
                // The message field is left empty. The localized level text goes in the caption,
                // and a second localized string is the description.
                var parameters = new Dictionary<string, object>
            {
                { "message", string.Empty },
                { "link", SHARE_LINK },
                { "name", SHARE_NAME },
                { "picture", SHARE_IMAGE_LINK },
                { "caption", shareContent },
                { "description", Strings.Instance.GetString(StringKeys.FACEBOOK[9], false) }
            };
                Facebook.instance.graphRequest("me/feed", HTTPVerb.POST, parameters, scoreShared);
            }

        }
        else
        {
            Messenger.Broadcast("CONNECT_TO_FACEBOOK", MessengerMode.DONT_REQUIRE_LISTENER);
            sharedScore = true;
        }
        

    }

    /// <summary>
    /// Does nothing when logged out, and the result callback ignores the outcome.
    /// </summary>
    public void PostScore(int score)
    {
        if (isLoggedIn)
        {
            Facebook.instance.postScore(score, scorePosted);
        }
    }

    /// <summary>
    /// Returns the friends whose score equals lvl, or null when none are known, so callers must
    /// handle null. The stored list itself is returned, not a copy.
    /// </summary>
    public List<FacebookUserInfo> GetFriendsForLevel(int lvl)
    {

        if (allUsers.ContainsKey(lvl))
        {
            return allUsers[lvl];
        }

        return null;
    }

    /// <summary>
    /// Only while logged in, posts the achievement as ACHIEVEMENT_URL followed by the id and
    /// ".html". Errors are only logged.
    /// </summary>
    public void GetAchievement(string ach)
    {

        Debug.Log("------------------------------------ACHIEVEMENT RECIEVED!  " + ach);

        if (isLoggedIn)
        {
            Debug.Log(ach + " ----------------------------------------------- ACHIEVEMENT SENDING TO FACEBOOK");
            var parameters = new Dictionary<string, object>
            {
                { "achievement", ACHIEVEMENT_URL +ach+".html"}
            };

            Facebook.instance.graphRequest("me/achievements", HTTPVerb.POST, parameters, achievmentRegistered);
        }

    }

    /// <summary>
    /// Starts the plugin login with read permissions; the outcome comes back through the plugin
    /// events subscribed in the constructor. It also sets the flag exposed by NeedsAchSync.
    /// </summary>
    public void Login()
    {
        FacebookAndroid.loginWithReadPermissions(readPermissions);
        needsAchSync = true;
    }

    /// <summary>
    /// Clears the login flags before the plugin logout and sends the same two broadcasts as a
    /// cancelled login.
    /// </summary>
    public void LogOut()
    {
        isLoggedIn = false;
        fbInitialized = false;
        FacebookAndroid.logout();
        Messenger.Broadcast("PREVENT_FAIL_PROMPT", MessengerMode.DONT_REQUIRE_LISTENER);
        Messenger.Broadcast("FB_INIT_FAILED", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// With initForEvents true, nothing happens. Otherwise it suppresses single sign-on. For an
    /// invalid session it prompts to connect, or logs out when prompts are disabled. A valid
    /// session reruns sessionOpened only if isLoggedIn is already true.
    /// </summary>
    public void init(bool initForEvents = false)
    {

        
        if (!initForEvents)
        {
            FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SUPPRESS_SSO);

            if (!FacebookAndroid.isSessionValid())
            {
                if (!SessionModel.Instance.facebookPromptDisabled)
                {
                    Messenger.Broadcast("CONNECT_TO_FACEBOOK", MessengerMode.DONT_REQUIRE_LISTENER);
                }
                else
                {
                    LogOut();
                }
            }
            else if (isLoggedIn)
            {
                sessionOpened();
            }
        }
    }
	#endregion
}
