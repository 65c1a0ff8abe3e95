using UnityEngine;

/// <summary>
/// One section of the pattern grid; clicking it reports its index.
/// </summary>
public class PatternSectionBehaviour : MonoBehaviour {

	public int index;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUp() {
		Messenger<int>.Broadcast(PatternEditorEvent.PATTERN_SECTION_CLICK, index, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
