/*
 * Shows a level's target score and changes the display once the player reaches it.
 * DISPLAY_TARGET_SCORE stores the target, writes it and starts the pulse animations. Each
 * UPDATE_SCORE at or above the target stops them, turns the icon and text white, and sets the text
 * scale to 0.7.
 */
using UnityEngine;

public class TargetScoreBehaviour : MonoBehaviour
{
    public tk2dSprite icon;
    private tk2dTextMesh label;

    private const string LABEL_PREFIX = "TARGET: ";
    private int targetScore;

	// Use this for initialization
	void Awake ()
	{
	    // The label must be on this GameObject. It starts empty, so nothing shows until Init runs.
	    label = GetComponent<tk2dTextMesh>();
        label.text = string.Empty;
        label.Commit();
	}

    void OnEnable()
    {
        Messenger.AddListener("UPDATE_SCORE", OnUpdateScore);
        Messenger<int>.AddListener("DISPLAY_TARGET_SCORE", Init);
    }

    void OnDisable()
    {
        Messenger<int>.RemoveListener("DISPLAY_TARGET_SCORE", Init);
        Messenger.RemoveListener("UPDATE_SCORE", OnUpdateScore);
    }
	
    private void Init(int target)
    {
        targetScore = target;

        // For example, a target of 12500 shows as "12,500".
        label.text = target.ToString("###,##0");
        label.Commit();

        icon.animation.Play();
        animation.Play();
    }

    private void OnUpdateScore()
    {
        // targetScore is 0 until Init runs, so an earlier UPDATE_SCORE already counts as reached.
        // The block repeats on every later score update.
        if (GameModel.Instance.levelScore >= targetScore)
        {
            Debug.Log("GameModel.Instance.levelScore " + GameModel.Instance.levelScore);
            Debug.Log("targetScore " + targetScore);

            icon.animation.Stop();
            animation.Stop();

            icon.gameObject.GetComponent<AnimatableSprite>().spriteColor = Color.white;
            icon.gameObject.GetComponent<AnimatableSprite>().ColorSprite();

            GetComponent<AnimatableText>().textScale = new Vector3(0.7f, 0.7f, 1f);
            GetComponent<AnimatableText>().ScaleText();

            GetComponent<AnimatableText>().textColor = Color.white;
            GetComponent<AnimatableText>().ColorText();
        }
    }
	
}
