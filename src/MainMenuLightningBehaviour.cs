/*
 * Plays one randomly chosen lightning bolt animation after each random wait, forever.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuLightningBehaviour : MonoBehaviour {
	
	public List<Animation> lightningBolts;
	
	// Use this for initialization
	void Start () {		
		StartCoroutine("LightningFlashLoop");
	}
	
	private IEnumerator LightningFlashLoop() {
		
		while(true) {
			
			float waitLenght = Random.Range(0,100);
			
			// Integer range gives 0 to 99, so 95 of 100 draws wait 10 to 15 seconds and the other
			// 5 wait 3 to 4.
			if(waitLenght < 95) {
				waitLenght = Random.Range(10f, 15f);
			}
			else {
				waitLenght = Random.Range(3f, 4f);
			}
			
			yield return new WaitForSeconds(waitLenght);
			
			
			lightningBolts[Random.Range(0, lightningBolts.Count)].Play();

		}
	}
	
}
