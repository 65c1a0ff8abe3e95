using UnityEngine;

/// <summary>
/// Holds no state of its own; the container object is found by name in TileQueueBehaviour.
/// </summary>
public class TileQueueContainerBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
