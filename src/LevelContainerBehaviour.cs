/*
 * Builds one level tile from a LevelInfo. Setting levelInfo instantiates the hotel and ground
 * prefabs named in it, places stars for the player's saved rating, adds a lock above the highest
 * level reached, sometimes adds a silhouette guest sequence, and then adds the new-level icon.
 * Tile sizes must be set before levelInfo, because the build reads myTileHeight at that moment. A
 * spawned lock is kept in levelLock so that LevelSelectBehaviour.UnlockHotel can play it.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class LevelContainerBehaviour : MonoBehaviour {

    
    private LevelInfo _levelInfo;

    float _myTileWidth;
    float _myTileHeight;

    public GameObject levelLockPrefab;
    /// <summary>
    /// Filled by ConstructDisplay when it spawns a lock for this tile.
    /// </summary>
    public HotelLockBehaviour levelLock;

    public GameObject guestMenuSequenceA;
    public GameObject guestMenuSequenceB;
    public GameObject guestMenuSequenceC;
    public GameObject guestMenuSequenceD;
    public GameObject newIcon;

    /// <summary>
    /// Local position given to the spawned silhouette sequence.
    /// </summary>
    Vector3 peoplePosition = new Vector3(0, -275, -13);


    void Start() {

    }

    void Update() {

    }

    public LevelInfo levelInfo {
        get {
            return _levelInfo;
        }

        // Each assignment rebuilds the display, adding new children without removing the ones
        // built earlier.
        set {
            _levelInfo = value;
            ConstructDisplay();
        }
    }

    public float myTileWidth {
        get {
            return _myTileWidth;
        }

        set {
            _myTileWidth = value;
        }
    }

    public float myTileHeight {
        get {
            return _myTileHeight;
        }

        set {
            _myTileHeight = value;
        }
    }

    public void ShowIcon() {
        // "-1" in newIcon means the level has no icon.
        if (_levelInfo.newIcon != "-1") {
            bool showTemplate = false;
            bool showFlare = false;
            GameObject iconObj = (GameObject)Instantiate(newIcon);
            // With highestLevel 5, levels below 5 get the template and flare. Level 5 gets both
            // only while unlockLevel is set. With unlockLevel clear, level 5 gets nothing and
            // levels 6 and up get the template. With it set, level 6 gets nothing and levels 7 and
            // up get the template.
            if (_levelInfo.levelID < PlayerProfileModel.Instance.highestLevel) {
                // show the template and the flare
                showTemplate = true;
                showFlare = true;
            }
            else if (_levelInfo.levelID <= PlayerProfileModel.Instance.highestLevel && PlayerProfileModel.Instance.unlockLevel) {
                // show the template and the flare
                showTemplate = true;
                showFlare = true;
            }
            else if (!PlayerProfileModel.Instance.unlockLevel) {
                // show the template only
                if (_levelInfo.levelID != PlayerProfileModel.Instance.highestLevel) {
                    showTemplate = true;
                }
                showFlare = false;
            }
            else {
                // show the template only
                if (_levelInfo.levelID != PlayerProfileModel.Instance.highestLevel + 1) {
                    showTemplate = true;
                }
                showFlare = false;
            }
            // Called once at the end of ConstructDisplay; each further call would add another
            // icon.
            iconObj.GetComponent<NewIconBehaviour>().SetIcon(_levelInfo.newIcon, showTemplate, showFlare);
            iconObj.transform.parent = gameObject.transform;
            iconObj.transform.localPosition = new Vector3(20, -715, -5);
        }
    }

    void ConstructDisplay() {
        GameObject hotelContainer = (GameObject)Instantiate(Resources.Load(_levelInfo.hotel));
        GameObject ground = (GameObject)Instantiate(Resources.Load(_levelInfo.ground));
        LevelSelectBehaviour hotelBehaviour = hotelContainer.GetComponentInChildren<LevelSelectBehaviour>();
        hotelBehaviour.levelInfo = _levelInfo;
        hotelContainer.transform.parent = gameObject.transform;
        // move it halfway up
        float y = (_myTileHeight / 2) * -1;
        // get the z from this, not the other one.
        float z = gameObject.transform.localPosition.z;
        // With a tile height of 800, y is -400 and the hotel sits at local y -410; the container's
        // own local z is reused as the child's local z.
        hotelContainer.transform.localPosition = new Vector3(0, y - 10, z);
        // bubble the ground down below it ...
        ground.transform.parent = gameObject.transform;
        y = -400;
        z = gameObject.transform.localPosition.z;
        // Ground sits at a fixed local y of -400 and 4 less on z than the hotel.
        ground.transform.localPosition = new Vector3(0, y, z - 4);
        
        // load up the player's stats for this level and see how many stars have been allocated...
        int num_stars = 0;
        // levelID counts from 1 while levelStats is indexed from 0; a level with no saved entry
        // shows no stars.
        if (PlayerProfileModel.Instance.levelStats.Count > _levelInfo.levelID-1) {
            num_stars = PlayerProfileModel.Instance.levelStats[_levelInfo.levelID-1].stars;
        }
        // create and position the stars	
        List<GameObject> stars = new List<GameObject>();
        stars.Clear();
        for (int x = 0; x < num_stars; x++) {
            // Each star position loads its own prefab, e.g. the second star comes from
            // RankStars/Star02.
            GameObject star_obj = (GameObject)Instantiate(Resources.Load("RankStars/Star0" + (x + 1)));
            star_obj.renderer.enabled = true;
            star_obj.transform.parent = gameObject.transform;
            stars.Add(star_obj);
        }

        // The lock appears only for levels beyond the highest one reached, e.g. levels 6 and up
        // when highestLevel is 5.
        if (PlayerProfileModel.Instance.highestLevel < levelInfo.levelID) {
            GameObject lockObj = (GameObject) Instantiate(levelLockPrefab);
            lockObj.transform.parent = gameObject.transform;
            lockObj.transform.localPosition = new Vector3(16.75f, 9.5f, -15f);
            lockObj.transform.localEulerAngles = new Vector3(0, 0, 27);
            levelLock = lockObj.GetComponent<HotelLockBehaviour>();
        }
        positionStars(num_stars, stars);

        //for the tutorial kiosks always start things off, or every 3rd one after
        if (_levelInfo.levelID == 1 || ((_levelInfo.levelID+2) % 3) == 0) {
            // The int overload of Random.Range excludes its upper bound, so animTest is 0 to 3 and
            // each of the four sequences is equally likely.
            int animTest = Random.Range(0,4);
            GameObject sillo;
            switch (animTest) {
                case 0:
                    sillo = (GameObject)Instantiate(guestMenuSequenceA);
                    break;
                case 1:
                    sillo = (GameObject)Instantiate(guestMenuSequenceB);
                    break;
                case 2:
                    sillo = (GameObject)Instantiate(guestMenuSequenceC);
                    break;
                case 3:
                    sillo = (GameObject)Instantiate(guestMenuSequenceD);
                    break;
                default:
                    sillo = (GameObject)Instantiate(guestMenuSequenceA);
                    break;
            }
            sillo.transform.parent = gameObject.transform;
            sillo.transform.localPosition = peoplePosition;
        }

        ShowIcon();
    }

    void positionStars(int count, List<GameObject> stars) {
        Vector3 pos = new Vector3(0,0,0);   //reused throughout, don't make energy here.

        float fx = 0f;
        // Only counts 1 to 3 are placed; with any other count the stars keep the positions they
        // were instantiated with.
        switch (count) {
            case 1:
                // center it
                pos.Set(0, 0, -10);
                stars[0].transform.localPosition = pos;
                break;
            case 2:
                // right/left...
                fx = -85f;

                // The sign flips after each star, giving x -85 and then 85.
                for (int x = 0; x < count; x++) {
                    pos.Set(fx, 0, -30);
                    stars[x].transform.localPosition = pos;
                    fx *= -1;   //toggle it
                }

                break;
            case 3:
                // two on the right row, and one diagonally up
                fx = -165f;

                // For three stars x runs from 1 to 3: star 1 goes to x -165, star 2 (even) goes to
                // the raised middle at y 33, and star 3 goes to x 165 after the flip.
                for (int x = 1; x <= count; x++) {
					if (x%2 == 0) {
                        //star up high and in the middle
                        pos.Set(0, 33, -30);
                        stars[x-1].transform.localPosition = pos;
					}
					else {
						pos.Set(fx, 0, -30);
						stars[x-1].transform.localPosition = pos;
						fx *= -1;
                    }
                }
                break;
        }
    }
}
