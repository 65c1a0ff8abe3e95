/*
 * Drives one sparkle sprite that stays hidden until PlayAnimation, then travels to endPosition and
 * fades out when it arrives. After delay seconds it also starts pulsing its scale. The tweens call
 * FadeOut and ScaleSprite on this object by name each frame.
 */
using UnityEngine;
using System.Collections;

public class HotelLockSparkleBehaviour : MonoBehaviour {

    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 size1;
    public Vector3 size2;
    public float moveDuration;
    public float sparkleSpeed;
    public float delay;
    tk2dSprite sprite;

	void Start () {
        // The sprite is cached here, so PlayAnimation relies on Start having already run.
        sprite = GetComponent<tk2dSprite>();
        sprite.renderer.enabled = false;
	}
	
	void Update () {

    }

    public void PlayAnimation() {
        sprite.renderer.enabled = true;
        
        // Moves with easeOutCubic over moveDuration, with FadeOutStart named for the end of the
        // move.
        iTweenExtensions.MoveTo(gameObject, endPosition, moveDuration, iTween.EaseType.easeOutCubic, "FadeOutStart", true);
        
        // scale the sprite for a bit of a sparkle effect as well
        Invoke("PlayScaleSprite", delay);
    }

    void FadeOutStart() {
        Hashtable hashLock = new Hashtable();
        hashLock.Add("from", 1f);
        hashLock.Add("to", 0f);
        hashLock.Add("time", 0.25f);
        hashLock.Add("easetype", iTween.EaseType.easeInOutSine);
        hashLock.Add("onupdate", "FadeOut");
        iTween.ValueTo(gameObject, hashLock);
    }

    void FadeOut(float alpha) {
        sprite.color = new Color(1,1,1,alpha);
    }

    void PlayScaleSprite() {
        // scale the sprite for a bit of a sparkle effect as well
        Hashtable tempLock = new Hashtable();
        tempLock.Add("from", 1f);
        tempLock.Add("to", 0.25f);
        tempLock.Add("time", 0.5f);
        tempLock.Add("easetype", iTween.EaseType.easeInOutSine);
        tempLock.Add("onupdate", "ScaleSprite");
        // pingPong swings the scale from 1 to 0.25 and back every 0.5 s without stopping; once the
        // fade reaches zero alpha the pulsing carries on unseen.
        tempLock.Add("looptype", iTween.LoopType.pingPong);
        iTween.ValueTo(gameObject, tempLock);
    }

    void ScaleSprite(float scale) {
        sprite.scale = Vector3.one * scale;
    }
}
