/*
 * Spins this burst about its z axis in an endless linear iTween loop each time it is enabled, and
 * for the RIGHT direction also starts the colour cycle on every sliver.
 */
using UnityEngine;

public class StoreBurstBehaviour : MonoBehaviour
{
    // DIRECTION
    public enum DIRECTION { LEFT, RIGHT };
    
    public DIRECTION currentDirection;
    public float animationTime = 6.0f;
    public StoreBurstSliverBehaviour[] burstSlivers;
    

    // ------------------------------------------
    // OnEnable:
    // ------------------------------------------
    void OnEnable()
    {
        // LEFT keeps -1 and RIGHT uses 1, so the two directions turn opposite ways, each rotation
        // running over animationTime seconds.
        float zChange = -1;
        
        if (currentDirection == DIRECTION.RIGHT)
        {
            zChange = 1;

            for (int ii = 0; ii < burstSlivers.Length; ii++)
            {


                burstSlivers[ii].AnimateColors();
            }
        }
        
        gameObject.RotateBy(new Vector3(0, 0, zChange), animationTime, 0, iTween.EaseType.linear, LoopType.loop, true);
    }
    
    void Update()
    {
        
    }
}
