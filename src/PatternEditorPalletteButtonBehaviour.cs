using UnityEngine;

/// <summary>
/// One palette entry; clicking it broadcasts its effect id as the current palette choice.
/// </summary>
public class PatternEditorPalletteButtonBehaviour : MonoBehaviour {

	public int effectID;
	public string clipName;
	tk2dSprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		// An empty clip name keeps the sprite already set on the object.
		if(clipName != string.Empty)
			sprite.SetSprite(clipName);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp() {
		Messenger<int>.Broadcast(PatternEditorEvent.PALLETTE_BUTTON_CLICK, effectID, MessengerMode.DONT_REQUIRE_LISTENER);
	}

}
