/*
 * Plays a star's reveal: a ding, a sprite swap, a quick grow of the star and its outline, an
 * outline fade and a shrinking ray. iTween value tweens drive all of it and call back into the
 * scale and color setters here. When the star's grow finishes, StartNextStar broadcasts
 * START_STAR_ANIMATION so listeners can start the next star, which makes stars play one after
 * another. All tweens ignore the time scale, so the animation still runs while Time.timeScale is
 * zero.
 */
using System.Collections;

using UnityEngine;

public class StarRankBehaviour : MonoBehaviour {

	// Not a real message. Telling StarManager that we are a logical star and we can start now.
	public const string START_STAR_ANIMATION = "START_STAR_ANIMATION";
	public const string CHANGE_STAR_SPRITE = "CHANGE_STAR_SPRITE";
	
	public tk2dSprite sprStar;
	public tk2dSprite sprBurstOL;
	public tk2dSprite sprBurstUL;

	/// <summary>
	/// Argument tables for the tweens started in StarBurstAnim; scaleArgs is filled again and
	/// reused for three of them.
	/// </summary>
	private Hashtable scaleArgs;
	private Hashtable valueArgs;

	private void Awake() {
	}

	private void Start() {
	}
	
	private void Update() {
	}
	
	private void PlayStarSound()
	{
		SoundEffectManager.Instance.playSoundByName("04_star_ding");
	}
	
	private void ChangeStarSprite()
	{
	}
	
	private void StartNextStar()
	{
		Messenger.Broadcast(START_STAR_ANIMATION, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void scaleMe(Vector3 newScale) {
		sprStar.scale = newScale;
	}

	private void scaleOutline(Vector3 newScale) {
		sprBurstOL.scale = newScale;
	}

	private void colorMe(Color newColor) {
		sprBurstOL.color = newColor;
	}
	
	private void scaleStar(Vector3 newScale)
	{
		sprBurstUL.scale = newScale;
	}

	/// <summary>
	/// spr names the tk2d sprite to show. The star grows from 0.8 to 1.0 over 0.2 s, and the
	/// outline follows at the same scale while fading out in 0.1 s. The ray shrinks from full size
	/// to 0.4 over 0.3 s, and all of these start in the same frame.
	/// </summary>
	public void StarBurstAnim(string spr) {
		string sprite = spr;
		Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 endScale = new Vector3(0.8f, 0.8f, 0.8f);
		Color transparent = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		Color normal = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		SoundEffectManager.Instance.playSoundByName("04_star_ding");

		// Make us visible
		sprStar.SetSprite(sprite);

		// Shrink us down
		sprStar.scale = endScale;
		
		// Grow us
		scaleArgs = iTween.Hash("from", endScale, "to", startScale, "time", 0.2f, "ignoretimescale", true, "onupdate", "scaleMe", "oncomplete", "StartNextStar");
		iTween.ValueTo(gameObject, scaleArgs); // onupdate
		
		// Move the outline along with us
		scaleArgs.Add("onupdatetarget", gameObject);
		scaleArgs["onupdate"] = "scaleOutline";
		scaleArgs.Remove("oncomplete");
		iTween.ValueTo(sprBurstOL.gameObject, scaleArgs); // onupdate sprBurstOL
		
		// Animate the outline transparency
		valueArgs = iTween.Hash("from", normal, "to", transparent, "time", 0.1f, "ignoretimescale", true, "onupdate", "colorMe");
		valueArgs.Add("onupdatetarget", gameObject);
		valueArgs.Add("oncomplete", "unColorMe");
		valueArgs.Add("oncompletetarget", gameObject);
		iTween.ValueTo(sprBurstOL.gameObject, valueArgs);
		

		// Animate the star ray transparency

		sprBurstUL.color = normal;
		
		// Scale the star ray
		scaleArgs.Clear();
		// Only x and y shrink to 0.4; z stays at 1.0.
		scaleArgs = iTween.Hash("from", startScale, "to", new Vector3(0.4f, 0.4f, 1.0f), "time", 0.30f, "ignoretimescale", true, "onupdate", "scaleStar");
		scaleArgs.Add("onupdatetarget", gameObject);
		iTween.ValueTo(sprBurstUL.gameObject, scaleArgs);

		
	}
}
