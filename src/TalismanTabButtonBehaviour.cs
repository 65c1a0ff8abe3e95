/*
 * Runs the two tab buttons for talismans and creatures. Each tab keeps an isEnabled flag for its
 * active look and locks its button for one transition-overlay clip whenever TAB_SELECT arrives.
 * Tapping an inactive tab broadcasts TAB_SELECT with its type, and the other tab flips to inactive
 * when it receives the message.
 */
using UnityEngine;

public class TalismanTabButtonBehaviour : MonoBehaviour {

    private const string INACTIVE_SPRITE = "hhTabButtonInactive01";
    private const string ACTIVE_SPRITE = "hhTabButton01";

    public TalismanTabButtonBehaviour.TYPE myType;

    private float delayTimer;

    private tk2dSprite mySprite;
    private tk2dTextMesh myText;
    private tk2dSprite selectedSprite;
    private tk2dButton myButton;

    private bool isEnabled;

    private Vector3 disabledSpriteScale;
    private Vector3 disabledTextScale;

    private AnimatableSprite sprAnimation;
    private AnimatableSprite sprSelectedAnim;
    private AnimatableText txtAnimation;

    public enum TYPE {
        TALISMANS,
        CREATURES
    }

	// Use this for initialization
	void Awake () {
        // The button stays locked for the full overlay clip. TalismanChooseScreenBehaviour swaps
        // the lists halfway through that clip.
        this.delayTimer = GameObject.Find("TransitionOverlay").animation.clip.length;
        this.sprAnimation = transform.GetComponent<AnimatableSprite>();

        this.mySprite = this.GetComponent<tk2dSprite>();
        this.myButton = this.GetComponent<tk2dButton>();
        this.selectedSprite = transform.Find("SelectedSprite").GetComponent<tk2dSprite>();
        this.myText = transform.Find("label").GetComponent<tk2dTextMesh>();

        this.txtAnimation = this.myText.GetComponent<AnimatableText>();
        this.sprSelectedAnim = this.selectedSprite.GetComponent<AnimatableSprite>();

        // The resting scales are captured once and restored when the tab goes inactive.
        this.disabledSpriteScale = this.mySprite.scale;
        this.disabledTextScale = this.myText.scale;
 	}

    void Start()
    {
    }

    void OnEnable()
    {
        // Seeds the flag before the flip below. A CREATURES tab goes from true to false and starts
        // inactive; a TALISMANS tab goes from false to true and starts active.
        if (this.myType == TalismanTabButtonBehaviour.TYPE.CREATURES) {
            this.isEnabled = true;
        }

        Messenger<TalismanTabButtonBehaviour.TYPE>.AddListener("TAB_SELECT", this.ToggleEnabled);
        this.myButton.ButtonUpEvent += this.SetEnabled;
        this.ToggleEnabled();
    }

    void OnDisable()
    {
        // Resetting the flag lets the seeding in OnEnable work again on the next enable.
        this.isEnabled = false;
        Messenger<TalismanTabButtonBehaviour.TYPE>.RemoveListener("TAB_SELECT", this.ToggleEnabled);
        this.myButton.ButtonUpEvent -= this.SetEnabled;
    }

    // Update is called once per frame
    void Update () {
	
	}

    private void SetEnabled(tk2dButton src)
    {
        if (!this.isEnabled) {
            TalismanTabButtonBehaviour.TYPE buttonType = src.GetComponent<TalismanTabButtonBehaviour>().myType;
            Messenger<TalismanTabButtonBehaviour.TYPE>.Broadcast("TAB_SELECT", buttonType, MessengerMode.DONT_REQUIRE_LISTENER);
            
            this.ToggleEnabled();
        }
    }

    private void EnableAfterTransition()
    {
        this.myButton.enabled = true;
    }

    private void ToggleEnabled()
    {
        this.isEnabled = this.isEnabled ? false : true;

        // The sprite name follows the new flag.
        string spriteToUse = (this.isEnabled) ? TalismanTabButtonBehaviour.ACTIVE_SPRITE : TalismanTabButtonBehaviour.INACTIVE_SPRITE;
        this.mySprite.SetSprite(spriteToUse);

        if (this.isEnabled) {
            // Becoming active plays the attached animation; becoming inactive restores the scales
            // captured in Awake.
            this.animation.Play();
        } else {
            this.sprAnimation.spriteScale = this.disabledSpriteScale;
            this.txtAnimation.textScale = this.disabledTextScale;
            this.sprSelectedAnim.spriteScale = this.disabledSpriteScale;
        }
    }

    private void ToggleEnabled(TalismanTabButtonBehaviour.TYPE type)
    {
        this.myButton.enabled = false;
        // EnableAfterTransition is found by its string name.
        this.Invoke("EnableAfterTransition", this.delayTimer);

        if (type != this.myType) {
            this.ToggleEnabled();
        }
    }
}
