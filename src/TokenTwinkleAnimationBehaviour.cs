using UnityEngine;
using System;

public class TokenTwinkleAnimationBehaviour : MonoBehaviour {

	// Use this for initialization
	void Awake () {


		// A random start frame in 0..26 keeps tokens from twinkling in step; dividing by frameRate
		// turns the frame into seconds.
		int frame = UnityEngine.Random.Range(0, 27);
		animation["TokenGameTwinkle"].time = frame / animation["TokenGameTwinkle"].clip.frameRate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
