using UnityEngine;
using System.Collections.Generic;
using tk2dRuntime.TileMap;

/// <summary>
/// Init must run for a level before SwapHotelArt or SwapBackgroundArt, because both use the scene
/// objects, collection, font and animation it caches.
/// </summary>
public class HotelArtSwapManager {
	private const string CLOUDS_TOP_GO = "Top";
	private const string CLOUDS_BOT_BACK_GO = "BottomBack";
	private const string CLOUDS_BOT_FRONT_GO = "BottomFront";
	private const string CLOUDS_CONTAINER_GO = "CloudsContainer";
	private const string SKY_GO = "Backgrounds/Background";
	private const string SKIN_TEXT_ASSET_PATH = "JSONAssets/levelSkinInfo";
	
	
	private readonly string[] FONT_NAMES = new string[] {"OogieBoogieChina data", "oogie data", "OogieBoogieLodge data"};
	private Dictionary<int, LevelSkinInfo> hotelSkins = new Dictionary<int, LevelSkinInfo>();
	private Dictionary<int, string> backgrounds = new Dictionary<int, string>();
	private string _previousCollection;
	private GameObject clouds;
	private GameObject background;
	private GameObject fence;
	private GameObject stars;
	private GameObject moon;
	
	private tk2dStaticSpriteBatcher sky;
	private Color newColor;
	private LevelSkinInfoVO levelSkinInfoVO;
	
	private tk2dSpriteCollectionData newCollection;
	private tk2dFontData newFont;
	private tk2dSpriteAnimation newAnimation;
	private static HotelArtSwapManager instance;

    private HotelArtSwapManager()
    { }
     
     public static HotelArtSwapManager Instance
     {
         get
         {
            if (instance == null)
            {
                instance = new HotelArtSwapManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only r, g and b are written, so clouds keep the alpha of 1 set by the three-argument Color
    /// constructor in Init.
    /// </summary>
    private void changeCloudColor(GameObject cloudSet, float r, float g, float b)
	{
		foreach(tk2dSprite cloud in cloudSet.GetComponentsInChildren<tk2dSprite>())
		{
			newColor.r = r;
			newColor.g = g;
			newColor.b = b;
			cloud.color = newColor;
		}
	}

	//This method initializes the theme retrieving the objects from the scene and the skin JSON database
	public void Init(int level) {
		// Levels are 1-based, so level 1 reads levelInfo[0].
		int skin = PlayerProfileModel.Instance.levels.levelInfo[level-1].skinId;

		JsonFx.Json.JsonReader reader;
		TextAsset asset = AssetLoaderUtil.LoadTextAsset(SKIN_TEXT_ASSET_PATH);
		reader = new JsonFx.Json.JsonReader(asset.text);
		levelSkinInfoVO = reader.Deserialize(typeof(LevelSkinInfoVO)) as LevelSkinInfoVO;
		// Clearing lets Init run again for another level. A skinId repeated in the JSON makes Add
		// throw.
		hotelSkins.Clear();
		backgrounds.Clear();
		
		foreach(LevelSkinInfo skinVO in levelSkinInfoVO.levelSkinInfo)
		{
			hotelSkins.Add(skinVO.skinId, skinVO);
			backgrounds.Add(skinVO.skinId, skinVO.background);
		}
		
		clouds = GameObject.Find(CLOUDS_CONTAINER_GO);
		
		background = GameObject.Find(SKY_GO);
		sky = background.GetComponent<tk2dStaticSpriteBatcher>();
		
		newColor = new Color(0,0,0);
		
		// The skin id indexes FONT_NAMES directly, so it must be 0, 1 or 2.
		newFont = MappingModel.Instance.hotelSpriteCollectionRecords.GetHotelFont(FONT_NAMES[skin]);
		// A skin id missing from the JSON throws KeyNotFoundException here.
		newCollection = MappingModel.Instance.hotelSpriteCollectionRecords.GetHotelCollection(hotelSkins[skin].collection);
		newAnimation = (tk2dSpriteAnimation)Resources.Load(hotelSkins[skin].animation, typeof(tk2dSpriteAnimation));
	}
	
	// This method changes all sprite references of a game object from one collection to a new one
	public void SwapHotelArt(int level, GameObject row) {
		int skin = PlayerProfileModel.Instance.levels.levelInfo[level-1].skinId;

		// A null row or an unknown skin leaves the row unchanged.
		if(row != null && hotelSkins.ContainsKey(skin)){
			foreach(tk2dSprite cr in row.GetComponentsInChildren<tk2dSprite>()){
				string name = cr.CurrentSprite.name;
				// Sprites keep their names, so the new collection needs a sprite for every name in
				// use.
				cr.SetSprite(newCollection, name);
			}
			
			foreach(tk2dTextMesh floor in row.GetComponentsInChildren<tk2dTextMesh>())
			{
				floor.font = newFont;
			}
			
			// This only changes the elevators.
			// Can't loop through all tk2dAnimatedSprites in the row, because then it would
			// include sign animations.
			tk2dAnimatedSprite elevator = row.GetComponentInChildren<tk2dAnimatedSprite>();
			// Rows without an elevator keep their animations.
			if(elevator != null)
			{
				elevator.anim = newAnimation;
			}
		}
	}
	
	//This method swaps the background art of clouds, the back drop and the background scene used.
	public void SwapBackgroundArt(int level) {
		int skin = PlayerProfileModel.Instance.levels.levelInfo[level-1].skinId;

		// Change background image
		foreach(tk2dSprite cr in background.transform.parent.gameObject.GetComponentsInChildren<tk2dSprite>()){
			string name = cr.CurrentSprite.name;
			cr.SetSprite(newCollection, name);
		}
		
		GameObject cloudBottomBack = clouds.gameObject.transform.FindChild(CLOUDS_BOT_BACK_GO).gameObject;
		// Each colour array must hold at least three entries, read as r, g and b.
		changeCloudColor(cloudBottomBack, hotelSkins[skin].cloudBotBackColors[0], hotelSkins[skin].cloudBotBackColors[1], hotelSkins[skin].cloudBotBackColors[2]);
		
		GameObject cloudBottomFront = clouds.gameObject.transform.FindChild(CLOUDS_BOT_FRONT_GO).gameObject;
		changeCloudColor(cloudBottomFront, hotelSkins[skin].cloudBotFrontColors[0], hotelSkins[skin].cloudBotFrontColors[1], hotelSkins[skin].cloudBotFrontColors[2]);		
		
		GameObject cloudTop = clouds.gameObject.transform.FindChild(CLOUDS_TOP_GO).gameObject;
		changeCloudColor(cloudTop, hotelSkins[skin].cloudTopColors[0], hotelSkins[skin].cloudTopColors[1], hotelSkins[skin].cloudTopColors[2]);
		
		Color skyTint = new Color(hotelSkins[skin].skyColors[0], hotelSkins[skin].skyColors[1], hotelSkins[skin].skyColors[2]);
		Color backgroundTint = new Color(hotelSkins[skin].backDropColors[0], hotelSkins[skin].backDropColors[1], hotelSkins[skin].backDropColors[2]);
		
		foreach(tk2dSprite sr in background.GetComponentsInChildren<tk2dSprite>()){
			// Only the child named "Backdrop" takes the backdrop tint; every other sprite takes
			// the sky tint.
			if(sr.gameObject.name == "Backdrop"){
				sr.color = backgroundTint;
			}
			else{
				sr.color = skyTint;
			}
		}
		
		// Instantiates the prefab that contains this hotel's background art.
		GameObject backgroundPrefab = (GameObject)GameObject.Instantiate(Resources.Load(backgrounds[skin]));
		// Set the prefab's parent to the current background parent to maintain hierarchy.
		backgroundPrefab.transform.parent = background.transform.parent.transform;
		Vector3 newPosition = new Vector3(levelSkinInfoVO.levelSkinInfo[skin].backGroundPosition[0],
			 							  levelSkinInfoVO.levelSkinInfo[skin].backGroundPosition[1],
			  						 	  levelSkinInfoVO.levelSkinInfo[skin].backGroundPosition[2]);
		
		// Adjust local position so it matches the old prefab exactly.
		backgroundPrefab.transform.localPosition = newPosition;
		
	}
	
	//This method just reports if a specific theme/skin needs to be swapped.
	public bool NeedArtSwap()
	{
		return true;
	}
}
