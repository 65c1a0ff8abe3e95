/*
 * Listens for palette and section clicks, keeps the last palette id, and on a section click
 * broadcasts UPDATE_PATTERN with that id and the section index. SetPattern gives each pattern
 * sprite the clip of the effect whose id equals its pattern entry, rotating it when that effect's
 * extends is above 1.
 */
using UnityEngine;

public class PatternContainerBehaviour : MonoBehaviour {

	public AreaOfEffect[] areaofeffects;
	public GameObject[] patternSprites;

	int currentPalletteID;

	// Use this for initialization
	void Awake () {
		Messenger<int>.AddListener(PatternEditorEvent.PALLETTE_BUTTON_CLICK, OnPalletteClick);
		Messenger<int>.AddListener(PatternEditorEvent.PATTERN_SECTION_CLICK, OnPatternSectionClick);
	}

	void OnDestroy () {
		Messenger<int>.RemoveListener(PatternEditorEvent.PALLETTE_BUTTON_CLICK, OnPalletteClick);
		Messenger<int>.RemoveListener(PatternEditorEvent.PATTERN_SECTION_CLICK, OnPatternSectionClick);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// pattern must have at least patternSprites.Length entries, one per sprite in the same order.
	/// </summary>
	public void SetPattern(int[] pattern) {
		for(int i = 0; i < patternSprites.Length; i++) {
			for(int j = 0; j < areaofeffects.Length; j++) {
				if(pattern[i] == areaofeffects[j].id) {
					patternSprites[i].GetComponent<tk2dSprite>().SetSprite(areaofeffects[j].clip);

					if(areaofeffects[j].extends > 1) {
						patternSprites[i].transform.rotation = Quaternion.Euler(new Vector3(0,0,rotationForClip(i)));
					}
				}
			}
		}
	}

	void OnPalletteClick(int id) {
		currentPalletteID = id;
	}

	void OnPatternSectionClick(int id) {
		Messenger<int,int>.Broadcast(PatternEditorEvent.UPDATE_PATTERN, currentPalletteID, id, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	/// <summary>
	/// Even indices turn by -45 per step, except 8 which gives 180; odd indices use (index-1)*45
	/// with 180 and 270 swapped, e.g. index 5 gives 180 and becomes 270, index 7 gives 270 and
	/// becomes 180.
	/// </summary>
	int rotationForClip(int clipIndex) {
		int rotation;
		if(clipIndex%2 == 0) {
			rotation = clipIndex * -45;
			if(clipIndex == 8)
				rotation = 180;

		}else{
			rotation = (clipIndex-1) * 45;
			if(rotation == 270)
				rotation = 180;
			else if(rotation == 180)
				rotation = 270;
		}

		return rotation;
	}
}
