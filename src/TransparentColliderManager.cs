/*
 * Switches this object's collider from broadcast messages: BLOCK_COLLIDERS enables it and
 * UNBLOCK_COLLIDERS disables it, listening only while the component is enabled.
 */
using UnityEngine;

public class TransparentColliderManager : MonoBehaviour {

	void OnEnable(){
		Messenger.AddListener("UNBLOCK_COLLIDERS", UnblockColliders);
		Messenger.AddListener("BLOCK_COLLIDERS", BlockColliders);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("UNBLOCK_COLLIDERS", UnblockColliders);
		Messenger.RemoveListener("BLOCK_COLLIDERS", BlockColliders);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void BlockColliders(){
		gameObject.collider.enabled = true;
	}
	
	void UnblockColliders(){
		gameObject.collider.enabled = false;
	}
}
