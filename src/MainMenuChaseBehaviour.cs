/*
 * Plays every Animation on this object and its children at once.
 */
using UnityEngine;

public class MainMenuChaseBehaviour : MonoBehaviour {
	
	public void PlayAnimation() {
		
		foreach(Animation anim in this.GetComponentsInChildren<Animation>()) {
			anim.Play();
		}
		
	}
}
