/*
 * Plays a silhouette guest animation for one hotel, which is the HotelChoiceButton two levels up.
 * When HOTEL_CHOSEN carries this hotel's ID, the Animation starts after a random delay of 1 to 10
 * s. A drag gesture stops it and hides the sprite once a span equal to the hotel's own clip length
 * has passed.
 */
using UnityEngine;

public class HotelSillouetteGuestBehaviour : MonoBehaviour {
    private const float MIN_TIME_TO_START = 1.0f;
    private const float MAX_TIME_TO_START = 10.0f;

    tk2dSprite sprite;
    HotelChoiceButton myHotel;
    int selectedId;
    int myId;

	void Awake () {
        // -1 marks that no hotel has been chosen for this guest yet.
        selectedId = -1;

        GameObject obj = gameObject.transform.parent.transform.parent.gameObject;
        myHotel = obj.GetComponent<HotelChoiceButton>();
        sprite = gameObject.GetComponent<tk2dSprite>();

        sprite.renderer.enabled = false;

    }

    void OnEnable() {
        Messenger<int>.AddListener("HOTEL_CHOSEN", StartAnimations);
        Gesture.onDraggingE+= OnSwipe;
    }

    /// <summary>
    /// Removes what OnEnable added, stops any playing animation and hides the sprite, so
    /// re-enabling starts again from hidden.
    /// </summary>
    void OnDisable() {
        Messenger<int>.RemoveListener("HOTEL_CHOSEN", StartAnimations);
        Gesture.onDraggingE-= OnSwipe;

        if (animation.isPlaying) {
            animation.Stop();
        }

        sprite.renderer.enabled = false;
    }

    void Start () {
	}

    void StartAnimations(int id) {
        if (id == myHotel.hotelID) {
            Invoke("randomStart", Random.Range(MIN_TIME_TO_START, MAX_TIME_TO_START));
            selectedId = id;
        }
    }

    void OnSwipe(DragInfo e) {
        if (animation.isPlaying || selectedId == myHotel.hotelID) {
            animation.Stop();
            // CancelInvoke also drops a pending randomStart, so a swipe during the random wait
            // stops the animation before it begins.
            CancelInvoke();
            Invoke("animationStop", myHotel.animation.clip.length);
        }
    }

    void randomStart() {
        animation.Play();
    }

    void animationStart() {
        if (!sprite.renderer.enabled) {
            sprite.renderer.enabled = true;
        }
    }

    void animationStop() {
        if (sprite.renderer.enabled) {
            sprite.renderer.enabled = false;
        }
    }

    void Update () {

    }
}
