/*
 * Switches every child light sprite between the on and off images. START_REELS turns them on and
 * SLOT_MACHINE_READY turns them off.
 */
using UnityEngine;

public class SlotMachineLightBehaviour : MonoBehaviour
{
	static string ON_SPRITE_NAME = "hhSlotLightOn";
	static string OFF_SPRITE_NAME = "hhSlotLightOff";
	
	
	tk2dSprite[] slotMachineLights;
	/// <summary>
	/// Starts false, so the first START_REELS switches the lights on.
	/// </summary>
	bool toggled;
	
	public SlotMachineLightBehaviour() {}
	// Use this for initialization
	void Awake()
	{
		Messenger.AddListener("START_REELS",ToggleLights);
		Messenger.AddListener("SLOT_MACHINE_READY",ToggleLights);
		
		slotMachineLights = new tk2dSprite[transform.childCount];
		
		for(int i=0; i<transform.childCount; i++) {
			// Each child needs a tk2dSprite; these are gathered once here.
			slotMachineLights[i] = transform.GetChild(i).gameObject.GetComponent<tk2dSprite>();
		}
	}
	
	void OnDisable() {
		Messenger.RemoveListener("START_REELS",ToggleLights);
		Messenger.RemoveListener("SLOT_MACHINE_READY",ToggleLights);
	}
	
	void Update()
	{
	
	}
	
	void ToggleLights() {
		string spriteName = OFF_SPRITE_NAME;
		toggled = !toggled;
		if(toggled) {
			spriteName = ON_SPRITE_NAME;
		}
		
		for(int i=0; i<slotMachineLights.Length; i++) {
			slotMachineLights[i].spriteId = slotMachineLights[i].GetSpriteIdByName(spriteName);
		}
	}
}
