/*
 * Plays a one-shot unlock animation for a level lock as a chain of iTween stages, then reports the
 * level as chosen and hides itself. PlayAnimation starts stage 1. Each stage's bottom-scale tween
 * names the next stage in its oncomplete, so the stages run strictly in order. The tweens call
 * back into this object's methods by name, so renaming a method breaks the chain silently. Stages
 * 1 to 3 squash and stretch both lock sprites while sliding the top part up, stage 2 also flashes
 * the overlay and starts the sparkles, and stages 4 and 5 pop the whole lock and shrink it away,
 * about 1.5 s in all.
 */
using UnityEngine;
using System.Collections;

public class HotelLockBehaviour : MonoBehaviour {

    public tk2dSprite lockTop;
    public tk2dSprite lockBottom;
    public tk2dSprite lockFlash;
    public tk2dSprite burst;
    public GameObject sparkles;

    /// <summary>
    /// White with full and zero alpha; the flash overlay fades from the first to the second.
    /// </summary>
    Color fullAlpha = new Color(1, 1, 1, 1);
    Color noAlpha = new Color(1, 1, 1, 0);

   /// <summary>
   /// Hides the flash and the burst up front so neither shows before PlayAnimation runs.
   /// </summary>
   void Awake() {
        lockFlash.color = noAlpha;
        burst.renderer.enabled = false;
    }

    public void PlayAnimation() {
        AnimationStage1();
    }

    void AnimationStage1() {
        float time = 0.1f;

        // Small hops
        Hashtable hashLock0 = new Hashtable();
        // Both sprites get the same scale tween, but only this one carries oncomplete, so the next
        // stage is started once per stage rather than twice.
        hashLock0.Add("from", new Vector3(0.8f, 0.8f, 1));
        hashLock0.Add("to", new Vector3(1, 0.6f, 1));
        hashLock0.Add("time", time);
        hashLock0.Add("onupdate", "LockBottom");
        hashLock0.Add("oncomplete", "AnimationStage2");
        hashLock0.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.ValueTo(gameObject, hashLock0);

        Hashtable hashLock1 = new Hashtable();
        hashLock1.Add("from", new Vector3(0.8f, 0.8f, 1));
        hashLock1.Add("to", new Vector3(1, 0.6f, 1));
        hashLock1.Add("time", time);
        hashLock1.Add("onupdate", "LockTop");
        hashLock1.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.ValueTo(gameObject, hashLock1);

        Hashtable hashLock = new Hashtable();
        // Lifts the top part to local y 105; stages 2 and 3 then take it to 285 and let it settle
        // back to 265.
        hashLock.Add("position", new Vector3(0, 105, 1));
        hashLock.Add("time", time);
        hashLock.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock.Add("islocal", true);
        iTween.MoveTo(lockTop.gameObject, hashLock);

        // Show the lock burst under the lock
        burst.renderer.enabled = true;
        // The burst starts at 1.5 times its size and shrinks to nothing over 0.5 s, so it is still
        // running well into stage 2, which begins after 0.1 s.
        Hashtable hashBurst = new Hashtable();
        hashBurst.Add("from", 1.5f);
        hashBurst.Add("to", 0f);
        hashBurst.Add("time", 0.5f);
        hashBurst.Add("easetype", iTween.EaseType.easeOutSine);
        hashBurst.Add("onupdate", "BurstScale");
        iTween.ValueTo(gameObject, hashBurst);
        SoundEffectManager.Instance.playSoundByName("06_level_unlock");
    }

    void AnimationStage2() {
        LockFlashOut();
        float time = 0.15f;

        // Small hops
        Hashtable hashLock0 = new Hashtable();
        hashLock0.Add("from", new Vector3(1, 0.6f, 1));
        hashLock0.Add("to", new Vector3(0.75f, 0.85f, 1));
        hashLock0.Add("time", time);
        hashLock0.Add("onupdate", "LockBottom");
        hashLock0.Add("oncomplete", "AnimationStage3");
        hashLock0.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.ValueTo(gameObject, hashLock0);
        
        Hashtable hashLock1 = new Hashtable();
        hashLock1.Add("from", new Vector3(1, 0.6f, 1));
        hashLock1.Add("to", new Vector3(0.75f, 0.85f, 1));
        hashLock1.Add("time", time);
        hashLock1.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock1.Add("onupdate", "LockTop");
        iTween.ValueTo(gameObject, hashLock1);

        Hashtable hashLock = new Hashtable();
        hashLock.Add("position", new Vector3(0, 285, 1));
        hashLock.Add("time", time);
        hashLock.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock.Add("islocal", true);
        iTween.MoveTo(lockTop.gameObject, hashLock);

        // play the  spakle
        foreach (HotelLockSparkleBehaviour sp in sparkles.GetComponentsInChildren<HotelLockSparkleBehaviour>()) {
            sp.PlayAnimation();
        }
    }

    void AnimationStage3() {
        float time = 0.250f;

        // Small hops
        Hashtable hashLock0 = new Hashtable();
        // Returns both sprites to the 0.8 by 0.8 scale that stage 1 started from.
        hashLock0.Add("from", new Vector3(0.75f, 0.85f, 1));
        hashLock0.Add("to", new Vector3(0.8f, 0.8f, 1));
        hashLock0.Add("time", time);
        hashLock0.Add("onupdate", "LockBottom");
        hashLock0.Add("oncomplete", "AnimationStage4");
        hashLock0.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.ValueTo(gameObject, hashLock0);

        Hashtable hashLock1 = new Hashtable();
        hashLock1.Add("from", new Vector3(0.75f, 0.85f, 1));
        hashLock1.Add("to", new Vector3(0.8f, 0.8f, 1));
        hashLock1.Add("time", time);
        hashLock1.Add("onupdate", "LockTop");
        hashLock1.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.ValueTo(gameObject, hashLock1);

        Hashtable hashLock = new Hashtable();
        hashLock.Add("position", new Vector3(0, 265, 1));
        hashLock.Add("time", time);
        hashLock.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock.Add("islocal", true);
        iTween.MoveTo(lockTop.gameObject, hashLock);
    }

    void AnimationStage4() {
        // Scales this whole object rather than the sprites, to 1.1 after a 0.5 s pause, so the
        // settled lock holds still briefly before it pops.
        Hashtable hashLock = new Hashtable();
        hashLock.Add("scale", new Vector3(1.1f, 1.1f, 1));
        hashLock.Add("time", 0.250f);
        hashLock.Add("delay", 0.5f);
        hashLock.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock.Add("oncomplete", "AnimationStage5");
        hashLock.Add("islocal", true);
        iTween.ScaleTo(gameObject, hashLock);
    }

    void AnimationStage5() {
        Hashtable hashLock = new Hashtable();
        // Shrinks to 0.01 rather than zero; RemoveLock then deactivates the object once this tween
        // completes.
        hashLock.Add("scale", new Vector3(0.01f, 0.01f, 1));
        hashLock.Add("time", 0.250f);
        hashLock.Add("easetype", iTween.EaseType.easeOutSine);
        hashLock.Add("oncomplete", "RemoveLock");
        hashLock.Add("islocal", true);
        iTween.ScaleTo(gameObject, hashLock);
    }

    void RemoveLock() {
        // Reads the level info from the parent's LevelContainerBehaviour, which spawns this lock
        // as its direct child, so the lock must stay parented there; listeners hear HOTEL_CHOSEN
        // only after the whole animation has finished.
        Messenger<LevelInfo>.Broadcast("HOTEL_CHOSEN", transform.parent.GetComponent<LevelContainerBehaviour>().levelInfo, MessengerMode.DONT_REQUIRE_LISTENER);
        
        // remove the lock object from the scene
        this.gameObject.SetActive(false);
    }

    // do the scaling update
    void LockBottom(Vector3 scale) {
        lockBottom.scale = scale;
    }

    // do the scaling update
    void LockTop(Vector3 scale) {
        lockTop.scale = scale;
    }

    /// <summary>
    /// Snaps the flash to full alpha first so the fade always starts from fully visible, then fades
    /// it linearly over 0.15 s, the same length as stage 2.
    /// </summary>
    void LockFlashOut() {
        float time = 0.15f;
        lockFlash.color = fullAlpha;

        Hashtable hashLock = new Hashtable();
        hashLock.Add("from", fullAlpha);
        hashLock.Add("to", noAlpha);
        hashLock.Add("time", time);
        hashLock.Add("onupdate", "LockFlashUpdate");
        hashLock.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, hashLock);
    }

    void LockFlashUpdate(Color updatedColor) {
        lockFlash.color = updatedColor;
    }
    
    /// <summary>
    /// Applies the tweened factor evenly on all axes, e.g. 0.75 becomes (0.75, 0.75, 0.75).
    /// </summary>
    void BurstScale(float scale) {
        burst.scale = Vector3.one * scale;
    }
}
