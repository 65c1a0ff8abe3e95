/*
 * Shows a visitor's area-of-effect pattern on nine child tile sprites and instantiates the
 * visitor's queue prefab above them. It also holds an overlay that applyTalismanEffect switches
 * on. The visitor property must be set before GenerateDisplay, which draws nothing while it is
 * null.
 */
using UnityEngine;

public class TilePaternBehaviour : MonoBehaviour
{
    private tk2dSprite[] _tilePaterns;
    
    private Visitor _visitor;

    private GameObject talismanEffect;
    // ------------------------------------------
    // Awake:
    // ------------------------------------------
    void Awake ()
    {
        // Expects children named tileEffect_0 through tileEffect_8 and TalismanEffectOverlay under
        // this object.
        _tilePaterns = new tk2dSprite[9];
        for (int ii = 0; ii < 9; ii++)
        {
            _tilePaterns[ii] = transform.FindChild("tileEffect_" + ii).gameObject.GetComponent<tk2dSprite>();
        }
        talismanEffect = transform.FindChild("TalismanEffectOverlay").gameObject;
        talismanEffect.renderer.enabled = false;
        Vector3 newPos = talismanEffect.transform.localPosition;
        // Changes only the overlay's z to -2, keeping its x and y.
        newPos.z = -2.0f;
        talismanEffect.transform.localPosition = newPos;
    }
    
    // ------------------------------------------
    // Start:
    // ------------------------------------------
    void Start()
    {
        
    }
    
    // ------------------------------------------
    // Update:
    // ------------------------------------------
    void Update ()
    {
    }
    
    public void GenerateDisplay()
    {
        if (_visitor != null)
        {
            // One tile per area-of-effect entry, in order; the sprite array holds nine.
            for (int ii = 0; ii < _visitor.areaofeffect.Length; ii++)
            {
                AreaOfEffect aoe = MappingModel.Instance.visitorsVO.GetAreaOfEffectById(_visitor.areaofeffect[ii]);
                _tilePaterns[ii].spriteId = _tilePaterns[ii].GetSpriteIdByName(aoe.clip);

                // Only patterns with extends above 1 are turned, by an angle chosen from the
                // tile's index.
                if (aoe.extends > 1)
                {
                   _tilePaterns[ii].gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationForClip(ii)));
                }
            }

            // Loads the prefab named after the visitor's prefab plus "_Queue", parents it here and
            // places it 77 units up, keeping its z.
            GameObject go = GameObject.Instantiate(Resources.Load(_visitor.prefab + "_Queue")) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(0, 77, go.transform.localPosition.z);
        }
    }

    public void applyTalismanEffect()
    {
        talismanEffect.renderer.enabled = true;


    }

    public void onAnimationComplete()
    {

    }

    /// <summary>
    /// Even indices give index × -45, except 8, which gives 180: 2 → -90, 4 → -180, 6 → -270. Odd
    /// indices give (index - 1) × 45 with 180 and 270 swapped: 1 → 0, 3 → 90, 5 → 270, 7 → 180.
    /// </summary>
    private int rotationForClip(int clipIndex)
    {
        int rotation;
        if (clipIndex % 2 == 0)
        {
            rotation = clipIndex * -45;;
            if (clipIndex == 8)
            {
                rotation = 180;
            }
        }
        else
        {
            rotation = (clipIndex - 1) * 45;
            if (rotation == 270)
            {
                rotation = 180;
            }
            else if (rotation == 180)
            {
                rotation = 270;
            }

        }
        return rotation;

    }

    public Visitor visitor
    {
        get { return _visitor; }
        set { _visitor = value; }
    }
}
