using UnityEngine;

public class UIColliderClickBlockBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Subscribed only while enabled, so a disabled component leaves its collider as it was.
	/// </summary>
	void OnEnable(){
		Messenger.AddListener("UNBLOCK_UI", UnblockUI);
		Messenger.AddListener("BLOCK_UI", BlockUI);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("UNBLOCK_UI", UnblockUI);
		Messenger.RemoveListener("BLOCK_UI", BlockUI);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void BlockUI(){
		collider.enabled = true;
	}
	
	void UnblockUI(){
		collider.enabled = false;
	}
}
