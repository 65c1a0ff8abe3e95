/*
 * Fills one friend slot. Assigning user info sets the label text and starts a Graph request for
 * the user's picture field. checkIfDefaultImage reads is_silhouette from the reply and either
 * fetches the real profile image or uses defaultImage; every path sets ImgLoaded one second later
 * through Invoke. Re-enabling a slot that has user info repeats the request.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------
//
// 		FacebookUserBehaviour
//
//--------------------------------------------

public class FacebookUserBehaviour : MonoBehaviour
{
    #region Variables

    FacebookUserInfo _userInfo;
    Texture2D _userImg;
	
	
	/// <summary>
	/// Set once any user is assigned and never cleared here; LeaderBoardBehaviour activates a
	/// player only while it is true.
	/// </summary>
	bool hasUser = false;
	bool imgLoaded = false;
	/// <summary>
	/// True when the Graph reply marks the picture as a silhouette and the default image was used.
	/// </summary>
	bool isSill = false;
	
	public GameObject img;
	public bool isFirst = false;
	
	tk2dSprite fbProfileImage;
	
	public Texture2D defaultImage;

    #endregion

    #region Fields

    /// <summary>
    /// The setter reads userId right away, so the value must not be null. Setting it does not clear
    /// ImgLoaded.
    /// </summary>
    public FacebookUserInfo facebookUserInfo
    {
        get { return _userInfo; }
        set 
		{ 
			_userInfo = value;
			hasUser = true;
			SetText();
			SetImage(_userInfo.userId.ToString());
		}
    }

    public Texture2D userImg
    {
        get { return _userImg; }
        set { _userImg = value;}
    }
	public tk2dSprite ProfileImage
    {
		get { return fbProfileImage; }
		set { fbProfileImage = value;}
    }
	
	public bool HasUser
	{
		get { return hasUser; }
	}
	
	public bool ImgLoaded
	{
		get { return imgLoaded; }
		set { imgLoaded = value; }
	}
	
	
	public bool IsSill
	{
		get { return isSill; }
	}

	
	
	
	#endregion
	
	#region Unity Methods
	// Use this for initialization
	void Awake()
	{
		
	}
	void Start()
	{
		
	}
	// Update is called once per frame
	void Update()
	{
		
	}
	
	
	/// <summary>
	/// Requests the picture again on every enable once a user is assigned.
	/// </summary>
	void OnEnable()
	{
		if(_userInfo != null)
			SetImage(_userInfo.userId.ToString());
	}
	
	#endregion
	
	#region Methods
	
	/// <summary>
	/// Saved by SetImage for the follow-up profile image fetch in checkIfDefaultImage.
	/// </summary>
	private string userId;
	
	
	
	/// <summary>
	/// Rebuilds the texture from its own PNG encoding before using it. The image is applied only
	/// when img is set, but ImgLoaded is still set a second later.
	/// </summary>
	private void fetchImageSuccessful( Texture2D image )
	{
		
		image.LoadImage(image.EncodeToPNG());
		
		if(img != null)
		{
			img.renderer.material.mainTexture = image;
		}
		
		_userImg = image;
		
		Invoke("enableImage",1);
	}
	
	/// <summary>
	/// On error the default image is used and ImgLoaded is still set, so a failed request does not
	/// stall the container's loading. A reply is read as picture, then data, then is_silhouette.
	/// </summary>
	private void checkIfDefaultImage(string error, object result)
	{
		if(error != null)
		{
			Debug.LogError("------------------------------CHECK IMAGE ERROR: " + error);
			img.renderer.material.mainTexture = defaultImage;
			Invoke("enableImage",1);
		}
		else
		{
			Prime31.Utils.logObject( result );
			var dict = result as IDictionary;
			
			
			var features = dict["picture"] as IDictionary;

			var images = features["data"] as IDictionary;								
			bool silhouette = (bool)images["is_silhouette"];
			
			if(!silhouette)
			{
				Facebook.instance.fetchProfileImageForUserId( userId, fetchImageSuccessful );
			}
			else
			{
				isSill = true;
				img.renderer.material.mainTexture = defaultImage;
				Invoke("enableImage",1);
			}
		}
	}
	
	private void enableImage()
	{
		imgLoaded = true;
	}
	
	/// <summary>
	/// Does nothing until Facebook is initialized. The request URL uses myId, while the later
	/// profile fetch uses the id from _userInfo; callers here pass that same id.
	/// </summary>
	public void SetImage(string myId)
	{
		if(FacebookController.Instance.isFBInit)
		{
			userId = _userInfo.userId.ToString();
			Facebook.instance.graphRequest(myId + "?fields=picture&access_token=" + Facebook.instance.accessToken, HTTPVerb.GET, checkIfDefaultImage);
			
		}
		
	}
	
	/// <summary>
	/// Writes name and score on two lines into the first tk2dTextMesh among the children, inactive
	/// ones included.
	/// </summary>
	private void SetText()
	{
		tk2dTextMesh label = GetComponentsInChildren<tk2dTextMesh>(true)[0];
		label.text = _userInfo.name + "\n" + _userInfo.score;
		label.Commit();
	}
	

	#endregion
}
