/*
 * Drives the visuals and availability of one room tile: light and hallway sprites, a score label,
 * a suggestion overlay and a gradual tint toward light or dark. Darken, Vacate and FlickerLights
 * clear roomActive, while Lighten and ResetRoom set it, and GameInputBehaviour refuses to place
 * visitors in inactive rooms. Darken and Lighten only choose a target colour; Update then steps
 * both sprites toward it a little each frame. The room's TileVO, assigned by other code, carries
 * the occupancy and score that ResetRoom and SetRoomScore read and write.
 */
using UnityEngine;
using Rotorz.Tile;

public class RoomBehaviour : MonoBehaviour
{
    private TileVO _tileVO;
    private GameObject _roomTop;
    private GameObject _roomBottom;
    private GameObject _roomValueLabel;
    private bool _roomActive = true;
    private bool changeColor = false;
    private Color lightenedColor = new Color(1, 1, 1);
    private Color darkenedColor = new Color(0.5f, 0.5f, 0.5f);
    private Color targetColor;
    private Color currentColor;

    private bool _hasSuggestion;
    public GameObject suggestedRoomDisplay;

    private bool flickerOn;
    private void Awake() 
    {
        // The three children must exist under these exact names, or Find returns null and reading
        // .gameObject throws here.
        _roomTop = transform.Find("RoomTop").gameObject;
        _roomBottom = transform.Find("RoomBottom").gameObject;
        _roomValueLabel = transform.Find("RoomValueLabel").gameObject;
        
        // This subscription is removed in OnDestroy, so a destroyed room is not called on game
        // over.
        Messenger.AddListener("GAME_OVER", OnGameOver);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("GAME_OVER", OnGameOver);
    }

    private void Update() 
    {
        if(changeColor)
        {
            // The fade ends only when both sprites equal the target colour.
            if(_roomBottom.GetComponent<tk2dSprite>().color != targetColor || _roomTop.GetComponent<tk2dSprite>().color != targetColor)
            {
                // Lightening steps 0.1 per frame and darkening steps 0.01, so going from 0.5 to 1
                // takes about 5 frames while going from 1 to 0.5 takes about 50. Alpha never
                // changes.
                if(targetColor.r > _roomTop.GetComponent<tk2dAnimatedSprite>().color.r)
                {
                    currentColor = _roomTop.GetComponent<tk2dAnimatedSprite>().color;
                    currentColor.r += 0.1f;
                    currentColor.g += 0.1f;
                    currentColor.b += 0.1f;
                    _roomTop.GetComponent<tk2dAnimatedSprite>().color = currentColor;
                    _roomBottom.GetComponent<tk2dSprite>().color = currentColor;
                }
                else
                {
                    currentColor = _roomTop.GetComponent<tk2dAnimatedSprite>().color;
                    currentColor.r -= 0.01f;
                    currentColor.g -= 0.01f;
                    currentColor.b -= 0.01f;
                    _roomTop.GetComponent<tk2dAnimatedSprite>().color = currentColor;
                    _roomBottom.GetComponent<tk2dSprite>().color = currentColor;
                }
                
            }
            else
            {
                changeColor = false;
            }
        }
    }

    public TileVO tileVO
    {
        get
        {
            return _tileVO;
        }
        set 
        {
            _tileVO = value;
        }
    }

    public bool roomActive
    {
        get
        {
            return _roomActive;
        }
        set
        {
            _roomActive = value;
        }
    }

    public void Visit()
    {
        _roomTop.GetComponent<tk2dAnimatedSprite>().Play("LightsOn");
        _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0002");
        _roomBottom.GetComponent<tk2dSprite>().SetSprite("hallway_0005");

    }

    public void OnFlashRoom(bool lightsOn)
    {
        if (lightsOn) _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0002");
        else _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0001");
    }

    public void LightsOut()
    {
        // CancelInvoke stops every pending Invoke on this component before the lights go out.
        CancelInvoke();
        flickerOn = false;
        _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0001");
    }

    public void LightsOn()
    {
        flickerOn = false;
        _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0002");
    }

    public void FlickerLights(bool showLabel = false, bool roomActive = false)
    {
        // roomActive defaults to false, so a plain FlickerLights() call also makes the room
        // unplaceable.
        _roomActive = roomActive;
        _roomTop.GetComponent<tk2dAnimatedSprite>().Play("LightsFlicker");
        _roomBottom.GetComponent<tk2dSprite>().SetSprite("hallway_0008");
        ShowHideLabel(showLabel);
    }

    private void OnGameOver()
    {
        _roomTop.GetComponent<tk2dAnimatedSprite>().Stop();
    }

    public void Vacate()
    {
        _roomTop.GetComponent<tk2dAnimatedSprite>().Play("LightsOut");
        _roomTop.GetComponent<tk2dSprite>().SetSprite("room_0001");
        _roomBottom.GetComponent<tk2dSprite>().SetSprite("hallway_0008");
        ShowHideLabel(false);
        Darken();
    }

    public void Darken()
    {
        suggestedRoomDisplay.SetActive(false);
        _hasSuggestion = false;
        // The label is hidden right away, while the tint fades over the following frames.
        _roomValueLabel.GetComponent<tk2dTextMesh>().renderer.enabled = false;
        _roomTop.GetComponent<tk2dAnimatedSprite>().Play("LightsOut");
        changeColor = true;
        targetColor = darkenedColor;
        _roomActive = false;
    }

    public void Lighten()
    {
        _roomValueLabel.GetComponent<tk2dTextMesh>().renderer.enabled = true;
        changeColor = true;
        targetColor = lightenedColor;
        _roomActive = true;
    }

    public void ResetRoom()
    {
        Lighten();
        _roomTop.GetComponent<tk2dAnimatedSprite>().Play("LightsOut");
        _roomBottom.GetComponent<tk2dSprite>().SetSprite("hallway_0008");
        // The values -1 and NONE mark the room free, which GameInputBehaviour checks before
        // placing a visitor.
        tileVO.occupied = -1;
        tileVO.occupantType = "NONE";
        ShowHideLabel(true);
    }

    public void SetRoomScore()
    {
        int score = tileVO.totalEffect;
        string roomValue;
        // Zero shows no text, and negatives use grouping, so -1234 becomes -1,234. Positives get a
        // plus sign, so 5 shows as +5.
        if(score == 0)
            roomValue = string.Empty;
        else if(score <= 0)
            roomValue = score.ToString("###,##0");
        else
            roomValue = "+" + score;

        _roomValueLabel.GetComponent<tk2dTextMesh>().text = roomValue;
        _roomValueLabel.GetComponent<tk2dTextMesh>().Commit();
        TileSystem guestLayer = LevelTileSystemManager.Instance.GetTileSystem(tileVO.row, "GuestLayer");
        // Each row has its own GuestLayer whose row 0 holds the guest for this column. The scare
        // value is pushed only when a GuestBehaviour is there.
        if(guestLayer != null && guestLayer.GetTile(0, tileVO.column) != null && guestLayer.GetTile(0, tileVO.column).gameObject.GetComponent<GuestBehaviour>() != null)
            guestLayer.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().SetScare(tileVO.totalEffect);
    }

    public void ShowHideLabel(bool show)
    {
        _roomValueLabel.GetComponent<tk2dTextMesh>().renderer.enabled = show;
    }

    public void ShowHideLabel(string occupantType)
    {
        // Only the GUEST occupant type shows the label; any other string hides it.
        ShowHideLabel(occupantType == "GUEST");
    }

    public void ShowSuggestedRoom(bool show)
    {
        // Inactive rooms ignore the call, so a darkened room keeps its suggestion state.
        if (_roomActive)
        {
            suggestedRoomDisplay.SetActive(show);
            _hasSuggestion = show;
            if (!show)
            {
                // Hiding also resets the overlay to fully transparent white.
                suggestedRoomDisplay.transform.FindChild("overlay").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.0f);
            }
        }
    }

    public bool visible
    {
        get
        {
            // Both the top and bottom renderers must be visible to some camera.
            return _roomTop.renderer.isVisible && _roomBottom.renderer.isVisible;
        }
    }

    public bool hasSuggestedRoom
    {
        get
        {
            return _hasSuggestion;
        }
        set
        {
            _hasSuggestion = value;
        }
    }
}
