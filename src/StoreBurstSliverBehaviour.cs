/*
 * Cycles a sprite's tint through six fixed colours, one second per step, using iTween ValueTo.
 * AnimateColors picks the colour after currentColor and tweens to it, while OnUpdate writes each
 * value to the sprite. It names itself as the completion callback, so the cycle repeats until
 * OnDisable stops the tweens and resets the tint to the first colour.
 */
using System.Collections;
using UnityEngine;

public class StoreBurstSliverBehaviour : MonoBehaviour
{
    private Color COLOR_1 = new Color(0.5f, 1, 1);
    private Color COLOR_2 = new Color(0.5f, 0.5f, 1);
    private Color COLOR_3 = new Color(1, 0.5f, 1);
    private Color COLOR_4 = new Color(1, 0.5f, 0.5f);
    private Color COLOR_5 = new Color(1, 1, 0.5f);
    private Color COLOR_6 = new Color(0.5f, 1, 0.5f);

    private Color currentColor;
    private Color nextColor;
    private AnimatableSprite sprite;

    public void Awake()
    {
        currentColor = COLOR_1;
        sprite = this.GetComponent<AnimatableSprite>();
        sprite.spriteColor = COLOR_1;
    }

    public void OnDisable()
    {
        sprite.spriteColor = COLOR_1;
        iTween.Stop(gameObject);
    }

    public void AnimateColors()
    {
        // Order is 1, 2, 3, 4, 5, 6; any colour other than the first five, COLOR_6 included, leads
        // back to COLOR_1.
        if (currentColor == COLOR_1)
        {
            nextColor = COLOR_2;
        }
        else if (currentColor == COLOR_2)
        {
            nextColor = COLOR_3;
        }
        else if (currentColor == COLOR_3)
        {
            nextColor = COLOR_4;
        }
        else if (currentColor == COLOR_4)
        {
            nextColor = COLOR_5;
        }
        else if (currentColor == COLOR_5)
        {
            nextColor = COLOR_6;
        }
        else
        {
            nextColor = COLOR_1;
        }

        // ignoretimescale keeps the cycle running while OpenStore holds Time.timeScale at 0.
        Hashtable arg = new Hashtable()
        {
            { "from", currentColor },
            { "to", nextColor },
            { "time", 1.0f },
            { "onupdate", "OnUpdate" },
            { "onupdatetarget", gameObject },
            { "oncomplete", "AnimateColors" },
            { "ignoretimescale", true }
        }; 

        iTween.ValueTo(gameObject, arg);
    }

    private void OnUpdate(Color updatedColor)
    {
        currentColor = updatedColor;
        sprite.spriteColor = currentColor;
    }
}
