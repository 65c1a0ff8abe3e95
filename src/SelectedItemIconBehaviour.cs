/*
 * Plays the selection overlay animation when an item of this icon's kind is selected: talisman
 * SELECT messages for TALISMAN icons, and creature pack messages for CREATURE icons.
 */
using UnityEngine;

public class SelectedItemIconBehaviour : MonoBehaviour 
{	
	public TYPE	myType;
	private tk2dSprite 		sprSelectedOverlay;

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
		// Looked up on every enable before the listeners are added; the child SelectedOverlay must
		// have a tk2dSprite and an animation to play.
		sprSelectedOverlay = this.transform.Find("SelectedOverlay").GetComponent<tk2dSprite>();

		Messenger<TalismanIconBehaviour>.AddListener("SELECT", handleSelectedTalisman);
		Messenger<CreaturePackIconBehaviour>.AddListener("SELECT_CREATURE_PACK", handleSelectedPack);
	}
	
	void OnDisable()
	{
		Messenger<TalismanIconBehaviour>.RemoveListener("SELECT", handleSelectedTalisman);
		Messenger<CreaturePackIconBehaviour>.RemoveListener("SELECT_CREATURE_PACK", handleSelectedPack);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void handleSelectedTalisman(TalismanIconBehaviour tib)
	{
		if(myType == TYPE.TALISMAN)
			sprSelectedOverlay.animation.Play();
	}

	private void handleSelectedPack(CreaturePackIconBehaviour cip)
	{
		if(myType == TYPE.CREATURE)
			sprSelectedOverlay.animation.Play();
	}


	public enum TYPE
	{
		TALISMAN, CREATURE
	}
}
