/*
 * Turns a mouse click, or a cell picked by grid navigation, into a game action. Mouse releases
 * seen in Update and INPUT_CELL_SELECTED messages both end in OnClick. OnClick drops the input
 * while the camera moves, while a one-shot ignore flag is set or while clicks are blocked, and
 * otherwise raycasts into the scene. A hit room either receives a pending talisman effect or, if
 * it is free, active and in play, gets the next visitor from the queue, which updates moves, free
 * tiles, infamy and per-character placement counts. Each added visitor triggers a check that
 * broadcasts GAME_OVER once no free tiles and no pending removals remain.
 */
using UnityEngine;
using Rotorz.Tile;
using System.Collections.Generic;
public class GameInputBehaviour : MonoBehaviour
{
    private TileSystem _ghostLayer;
    private TileSystem _guestLayer;
    private TileSystem _roomValueLayer;
    private TileQueueBehaviour _tileQueue;
    /// <summary>
    /// Placements per visitor display name. Only the three keys added in Start are counted.
    /// </summary>
    Dictionary<string, int> characterCounts = new Dictionary<string, int>();
    /// <summary>
    /// Maps the same display names to the achievement names broadcast at ten placements.
    /// </summary>
    Dictionary<string, string> messageConstants = new Dictionary<string, string>();

    private void Awake()
    {
        Messenger.AddListener("TILE_SYSTEMS_CREATED", OnTileSystemComplete);
    }

    private void OnEnable()
    {
        Messenger.AddListener("VISITOR_ADDED", onVisitorAdded);
        Messenger<Vector3, bool>.AddListener("INPUT_CELL_SELECTED", OnClick);
        Messenger<Visitor>.AddListener("CHECK_CHAR_PLACED_ACHIEVEMENT", charPlacementAchievement);
        Messenger<string>.AddListener("ACHIEVEMENT_RECIEVED", OutputAchievement);
    }

    void OutputAchievement(string achievement)
    {

    }

    private void Start()
    {
        characterCounts.Add("Maid", 0);
        characterCounts.Add("Chef", 0);
        characterCounts.Add("Werewolf", 0);


        AchievementsVO _achievementsVO = PlayerProfileModel.Instance.achievements;
        // Indices 6 to 8 of the profile's achievement list supply these names.
        messageConstants.Add("Maid", _achievementsVO.achievements[6].achievementName);
        messageConstants.Add("Chef", _achievementsVO.achievements[7].achievementName);
        messageConstants.Add("Werewolf", _achievementsVO.achievements[8].achievementName);
    }

    private void OnTileSystemComplete()
    {
        // The handler only removes itself, so the message is consumed once and nothing else
        // happens.
        Messenger.RemoveListener("TILE_SYSTEMS_CREATED", OnTileSystemComplete);
    }

    private void Update()
    {
        // Tutorial mode suppresses mouse clicks here and again inside OnClick().
        if (Input.GetMouseButtonUp(0) && !GameModel.Instance.tutorialActive)
        {
            OnClick();
        }
    }
    private void OnDisable()
    {
        Messenger.RemoveListener("VISITOR_ADDED", onVisitorAdded);
        Messenger<Vector3, bool>.RemoveListener("INPUT_CELL_SELECTED", OnClick);
        Messenger<Visitor>.RemoveListener("CHECK_CHAR_PLACED_ACHIEVEMENT", charPlacementAchievement);
        Messenger<string>.RemoveListener("ACHIEVEMENT_RECIEVED", OutputAchievement);
    }

    private void OnClick()
    {
        if (!GameModel.Instance.tutorialActive)
        {
            Debug.Log("<><><><><><><><> OnClick");
            OnClick(Input.mousePosition);
        }
    }

    private void OnClick(Vector3 clickLocation, bool useMouse = true)
    {
        if (GameModel.Instance.movingCamera)
        {
            return;
        }
        // The ignore flag swallows exactly one click and is cleared as it is used.
        if (GameModel.Instance.ignoreClick)
        {
            GameModel.Instance.ignoreClick = false;
            return;
        }
        if (GameState.Instance.areClicksBlocked())
        {
            return;
        }

        RaycastHit hit;
        Ray ray;
        if (useMouse)
        {
            ray = Camera.main.ScreenPointToRay(clickLocation);
        }
        else
        {
            // Grid input sends a world position, so the ray starts there and points along +Z
            // instead of coming from the camera.
            ray = new Ray(clickLocation, Vector3.forward);
        }
        bool rayHit = Physics.Raycast(ray, out hit, 3000);

        if (rayHit)
        {
            // Input stops only when a turn-limit objective has exactly zero turns left; every
            // other objective type passes.
            if(ObjectivesManager.Instance.currentType != ObjectivesManager.TYPES.TURN_LIMIT || GameModel.Instance.turnsRemaining != 0)//if it's a turn limit objective and there are already no more turns, stop input
            { 
                if (hit.transform.gameObject.GetComponent<RoomBehaviour>() != null) //if this is a roombehaviour
                {
                    RoomBehaviour room = hit.transform.gameObject.GetComponent<RoomBehaviour>();
                    TileSystem tiles = LevelTileSystemManager.Instance.GetTileSystem(room.tileVO.row, "RoomLayer");
                    // The hit only identifies the row. The exact cell is found again by projecting
                    // the same ray onto that row's RoomLayer.
                    TileIndex index = tiles.ClosestTileIndexFromRay(ray);
                    if (tiles.GetTile(index) != null)
                    {
                        TileVO clickedTile = tiles.GetTile(index).gameObject.GetComponent<RoomBehaviour>().tileVO;
                        // A pending talisman effect takes priority over placement, even on an
                        // occupied room.
                        if (GameModel.Instance.nextClickIsTalismanEffect)
                        {
                            applyTwoClickEffect(clickedTile);
                        }
                        else if (clickedTile.occupied == -1 && LevelTileSystemManager.Instance.isRowInPlayArea(clickedTile.row) && tiles.GetTile(index).gameObject.GetComponent<RoomBehaviour>().roomActive) //if its not occupied
                        {
                            Visitor visitor = GameModel.Instance.tileQueue.pop(); //drag off the next 
                            LevelTileSystemManager.Instance.addVisitor(clickedTile, visitor, true); //add it to our system based on the click
                            GameModel.Instance.numMoves++;
                            GameModel.Instance.numFreeTiles--;
                            charPlacementAchievement(visitor);
                            Messenger.Broadcast("VISTOR_PLACED_BY_USER", MessengerMode.DONT_REQUIRE_LISTENER);
                            // Each placement costs 10 infamy, floored at zero, so 4 becomes 0 and
                            // not -6.
                            GameModel.Instance.infamy -= 10;
                            if(GameModel.Instance.infamy < 0)
                            {
                                GameModel.Instance.infamy = 0;
                            }
                        }
                        else if(!GameModel.Instance.tutorialActive)
                        {
                            SoundEffectManager.Instance.playSoundByName("WrongSound");
                        }
                    }   //end clicked tile is not null
                }//end if hit a roombehaviour
                else if (hit.transform.gameObject.GetComponent<TalismanButton>() != null)
                {
                    hit.transform.gameObject.GetComponent<TalismanButton>().Click();
                }
            }//end check for turn limit objective
        }
    }

    void charPlacementAchievement(Visitor visitor)
    {
        if(characterCounts.ContainsKey(visitor.displayname))
        {
            int tempCounter = characterCounts[visitor.displayname];
            tempCounter += 1;
            characterCounts[visitor.displayname] = tempCounter;

            // The check is >=, so the achievement is broadcast on the tenth placement and again on
            // every one after it.
            if (tempCounter >= 10)
            {
                Messenger<string>.Broadcast("ACHIEVEMENT_RECIEVED", messageConstants[visitor.displayname], MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    private void applyTwoClickEffect(TileVO tile)
    {
        TalismanInfo info = SessionModel.Instance.talismanVO.GetTalismanInfoById((int)GameModel.Instance.talismanType);
        // An effectType other than visitor or tile applies nothing, but the flag below is still
        // cleared.
        if(info.effectType == "visitor")
            LevelTileSystemManager.Instance.ApplyVisitorTalismanEffect(tile, SessionModel.Instance.talismanVO.GetTalismanVisitorEffectById(info.effectId));
        else if(info.effectType == "tile")
            LevelTileSystemManager.Instance.ApplyTileTalismanEffect(tile, SessionModel.Instance.talismanVO.GetTalismanTileEffectById(info.effectId));

        GameModel.Instance.nextClickIsTalismanEffect = false;
    }

	void onVisitorAdded()
	{
        SoundEffectManager.Instance.checkTilesLeftSound();

		// Waiting for visitorsToRemove to reach zero keeps the game from ending while removals are
		// still pending.
		if (GameModel.Instance.numFreeTiles <= 0 && LevelTileSystemManager.Instance.visitorsToRemove == 0)
		{
			gameOverCheck ();
		}
	}

    private void gameOverCheck()
    {
        if(GameModel.Instance.numFreeTiles <=0)
        {
            Messenger.Broadcast("GAME_OVER", MessengerMode.DONT_REQUIRE_LISTENER);
            SoundEffectManager.Instance.stopSoundByName("MinimalTilesSound");
        }
    }
}
