/*
 * Loops a sprite's scale through keyframes held in the parallel arrays scaleX, scaleY and times.
 * Each step tweens from keyframe i to i + 1 over times[i + 1] - times[i] seconds, ignoring time
 * scale, and its completion starts the next step. After the last pair the index wraps to 0, so the
 * loop never ends.
 */
using UnityEngine;
using System.Collections;

public class SlimeDripAnimation : MonoBehaviour
{	
    Hashtable scaleArgs;
    int argsIndex = 0;
    public float[] scaleX;
    public float[] scaleY;
    public float[] times;
    Vector3 scale = new Vector3();
    Vector3 newScale = new Vector3();
    // Use this for initialization
    void Start()
    {
        SlimeDripAnim();
    }
	
    // Update is called once per frame
    void Update()
    {
		
    }
    void OnAnimComplete()
    {
        argsIndex++;
        SlimeDripAnim();
    }
    void OnAnimUpdate(Vector3 nScale)
    {
        GetComponent<tk2dSprite>().scale = nScale;
    }
    void SlimeDripAnim()
    {
        // At least two keyframes are needed; for example, times {0, 0.5, 1.2} gives steps of 0.5 s
        // and 0.7 s before the loop restarts.
        if(argsIndex < times.Length - 1)
        {
            scale.Set(scaleX[argsIndex], scaleY[argsIndex], gameObject.transform.localPosition.z);
            newScale.Set(scaleX[argsIndex + 1], scaleY[argsIndex + 1], gameObject.transform.localPosition.z);

            float myTime = times[argsIndex + 1] - times[argsIndex];

            scaleArgs = iTween.Hash("from", scale, "to", newScale, "time", myTime, "ignoretimescale", true, "onupdate", "OnAnimUpdate", "oncomplete", "OnAnimComplete");
            iTween.ValueTo(gameObject, scaleArgs);
        }
        else
        {
            argsIndex = 0;
            SlimeDripAnim();
        }
    }
}
