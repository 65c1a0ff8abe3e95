/*
 * Switches the menu guest's tk2d clip by name, the prefix plus an action, so the default prefix
 * gives "manWalk" or "manScared"; Hide turns the renderer off.
 */
using UnityEngine;

public class MainMenuGuestManBehaviour : MonoBehaviour {

	tk2dAnimatedSprite animatedSprite;
	public string animationPrefix = "man";
	
	// Use this for initialization
	void Start () {
		// Cached here, so the action methods need Start to have run.
		animatedSprite = this.GetComponent<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Walk() {
		animatedSprite.Play(animationPrefix + "Walk");
	}
	
	public void Run() {
		animatedSprite.Play(animationPrefix + "Run");
	}
	
	public void Stand() {
		animatedSprite.Play(animationPrefix + "Stand");
	}
	
	public void Scared() {
		animatedSprite.Play(animationPrefix + "Scared");
	}
	
	public void Hide() {
		this.gameObject.renderer.enabled = false;
	}
	
}
