// Stands in for the Prime31 Facebook plug-in's shared part (Facebook.instance, HTTPVerb, P31Error,
// Utils.logObject). Not the real SDK: it holds one local player, a session opened by a login, and
// the scores players posted (kept in PlayerPrefs, so scores an earlier run posted are friends' scores
// now), and answers the game's requests from those on the next ServiceStandIns.Pump().
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb
	{
		GET,
		POST
	}

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonConvert.SerializeObject(obj, Formatting.Indented));
		}
	}

	public class Facebook
	{
		// Settings (the host fills them from its options): the player signed in on this device.
		// An empty id means no account, and a login fails.
		public static string LocalPlayerId;
		public static string LocalPlayerName;

		// PlayerPrefs key of the posted scores: a JSON list of { id, name, score }.
		const string ScoresKey = "fb.standin.scores";

		const string NoSession = "An active access token must be used to query information about the current user.";

		public static readonly Facebook instance = new Facebook();

		static bool sessionOpen;
		static List<string> permissions;
		static string token;
		static int sessionsOpened;
		static int postsSent;

		static Facebook()
		{
			Reset();
		}

		/// <summary>
		/// Default settings, no session, nothing sent. The stored scores stay in PlayerPrefs.
		/// </summary>
		public static void Reset()
		{
			LocalPlayerId = "1000";
			LocalPlayerName = "Local Player";
			sessionOpen = false;
			permissions = new List<string>();
			token = null;
			sessionsOpened = 0;
			postsSent = 0;
		}

		internal static bool SessionOpen
		{
			get { return sessionOpen; }
		}

		internal static List<string> Permissions
		{
			get { return new List<string>(permissions); }
		}

		internal static void OpenSession(string[] readPermissions)
		{
			sessionOpen = true;
			sessionsOpened++;
			token = "session-" + LocalPlayerId + "-" + sessionsOpened;
			permissions = new List<string>(readPermissions);
		}

		internal static void GrantPermissions(string[] asked)
		{
			foreach(string permission in asked)
			{
				if(!permissions.Contains(permission))
				{
					permissions.Add(permission);
				}
			}
		}

		internal static void CloseSession()
		{
			sessionOpen = false;
			token = null;
			permissions = new List<string>();
		}

		public string accessToken
		{
			get { return token; }
		}

		public void getAppAccessToken(string appId, string appSecret, Action<string> completionHandler)
		{
			string appToken = appId + "|" + appSecret;
			ServiceStandIns.Later(() => completionHandler(appToken));
		}

		public void extendAccessToken(string appId, string appSecret, Action<DateTime?> completionHandler)
		{
			DateTime? expiry = null;
			if(sessionOpen)
			{
				expiry = DateTime.Now.AddDays(60);
			}
			ServiceStandIns.Later(() => completionHandler(expiry));
		}

		public void getSessionPermissionsOnServer(Action<string, List<string>> completionHandler)
		{
			string error = sessionOpen ? null : NoSession;
			List<string> granted = sessionOpen ? Permissions : null;
			ServiceStandIns.Later(() => completionHandler(error, granted));
		}

		/// <summary>
		/// The scores every player posted, the local one included, as the Graph API lists them.
		/// </summary>
		public void getScores(string userId, Action<string, object> completionHandler)
		{
			if(!sessionOpen)
			{
				ServiceStandIns.Later(() => completionHandler(NoSession, null));
				return;
			}
			List<object> data = new List<object>();
			foreach(ScoreEntry entry in LoadScores())
			{
				data.Add(new Dictionary<string, object>
				{
					{ "user", new Dictionary<string, object> { { "id", entry.id }, { "name", entry.name } } },
					{ "score", (long)entry.score }
				});
			}
			object result = new Dictionary<string, object> { { "data", data } };
			ServiceStandIns.Later(() => completionHandler(null, result));
		}

		/// <summary>
		/// Replaces the local player's stored score.
		/// </summary>
		public void postScore(int score, Action<bool> completionHandler)
		{
			if(sessionOpen)
			{
				List<ScoreEntry> scores = LoadScores();
				scores.RemoveAll(entry => entry.id == LocalPlayerId);
				scores.Add(new ScoreEntry { id = LocalPlayerId, name = LocalPlayerName, score = score });
				PlayerPrefs.SetString(ScoresKey, JsonConvert.SerializeObject(scores));
			}
			bool posted = sessionOpen;
			ServiceStandIns.Later(() => completionHandler(posted));
		}

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			graphRequest(graphPath, httpMethod, new Dictionary<string, object>(), completionHandler);
		}

		/// <summary>
		/// GET of "me" or a known player's id (with "?fields=picture" the picture entry), POST of
		/// "me/feed" and "me/achievements". Anything else answers an error.
		/// </summary>
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			string error = null;
			object result = null;
			string[] pathAndQuery = graphPath.Split('?');
			string node = pathAndQuery[0];
			string query = pathAndQuery.Length > 1 ? pathAndQuery[1] : string.Empty;

			if(!sessionOpen)
			{
				error = NoSession;
			}
			else if(httpMethod == HTTPVerb.GET && FindUser(node) != null)
			{
				ScoreEntry user = FindUser(node);
				Dictionary<string, object> fields = new Dictionary<string, object> { { "id", user.id }, { "name", user.name } };
				if(query.Contains("fields=picture"))
				{
					// Every known player's picture is the blank one fetchProfileImageForUserId gives.
					fields["picture"] = new Dictionary<string, object>
					{
						{ "data", new Dictionary<string, object> { { "is_silhouette", false } } }
					};
				}
				result = fields;
			}
			else if(httpMethod == HTTPVerb.POST && node == "me/feed")
			{
				postsSent++;
				Debug.Log("Facebook: " + LocalPlayerName + " posted to the feed: " + JsonConvert.SerializeObject(parameters));
				result = new Dictionary<string, object> { { "id", LocalPlayerId + "_" + postsSent } };
			}
			else if(httpMethod == HTTPVerb.POST && node == "me/achievements")
			{
				Debug.Log("Facebook: " + LocalPlayerName + " gained the achievement " + parameters["achievement"]);
				result = new Dictionary<string, object> { { "success", true } };
			}
			else
			{
				error = "Unsupported " + httpMethod + " request: " + node;
			}
			ServiceStandIns.Later(() => completionHandler(error, result));
		}

		/// <summary>
		/// The player's profile picture: blank, named after whose it is.
		/// </summary>
		public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
		{
			ScoreEntry user = FindUser(userId);
			Texture2D picture = new Texture2D(50, 50);
			picture.name = "picture of " + (user != null ? user.name : userId);
			ServiceStandIns.Later(() => completionHandler(picture));
		}

		static ScoreEntry FindUser(string node)
		{
			if(node == "me" || node == LocalPlayerId)
			{
				return new ScoreEntry { id = LocalPlayerId, name = LocalPlayerName };
			}
			return LoadScores().Find(entry => entry.id == node);
		}

		static List<ScoreEntry> LoadScores()
		{
			string json = PlayerPrefs.GetString(ScoresKey);
			if(string.IsNullOrEmpty(json))
			{
				return new List<ScoreEntry>();
			}
			return JsonConvert.DeserializeObject<List<ScoreEntry>>(json);
		}

		class ScoreEntry
		{
			public string id;
			public string name;
			public int score;
		}
	}
}
