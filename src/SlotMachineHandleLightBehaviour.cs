/*
 * Plays the handle's left and right light sprites one pair after another, 0.2 s apart. After the
 * last pair it starts again, so the chase repeats for the object's life.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineHandleLightBehaviour : MonoBehaviour
{
	tk2dAnimatedSprite[] leftLights;
	tk2dAnimatedSprite[] rightLights;

	float waitTime = .2f;
	
	public SlotMachineHandleLightBehaviour() {}
	
	
	void Awake() {
		Transform lightsL = transform.FindChild ("LeftLights");
		Transform lightsR = transform.FindChild ("RightLights");
		
		leftLights = new tk2dAnimatedSprite[lightsL.childCount];
		rightLights = new tk2dAnimatedSprite[lightsR.childCount];
		
		// Indexes both arrays by the left count, so RightLights needs at least as many children as
		// LeftLights.
		for(int i=0; i<lightsL.childCount; i++) {
			leftLights[i] = lightsL.GetChild(i).gameObject.GetComponent<tk2dAnimatedSprite>();
			rightLights[i] = lightsR.GetChild(i).gameObject.GetComponent<tk2dAnimatedSprite>();
		}
		OnHandleMove();
	}
	
	void OnHandleMove() {
		StartCoroutine(ActivateLights());
	}
	
	IEnumerator ActivateLights() {
		for(int i=0; i<leftLights.Length; i++) {
			leftLights[i].Play();
			rightLights[i].Play();
			// A cycle lasts the light count times 0.2 s; five lights take 1 s.
			yield return new WaitForSeconds(waitTime);
		}
		OnHandleMove();
		yield return null;
	}
}
