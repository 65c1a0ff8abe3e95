/*
 * Shows the score multiplier and the per-tile and floor score pop-ups after each score update. On
 * UPDATE_SCORE it writes the capped multiplier, plays sounds and effects, then starts a countdown
 * over the score animation list. Each ANIMATE_TILE_SCORE message reveals one more tile score. When
 * the countdown reaches zero, the floor score is shown and a bubble burst is broadcast for the row
 * captured at update time. ANIMATE_MULTIPLIER_END fades the multiplier out.
 */
using UnityEngine;
using System.Collections;

public class MultiplierEffectBehaviour : MonoBehaviour
{
   
	public static string ANIMATE_TILE_SCORE = "ANIMATE_TILE_SCORE";
	public static string ANIMATE_MULTIPLIER_END = "ANIMATE_MULTIPLIER_END";
	
	public GameObject combo;
	public GameObject multiplierEffect;
	public GameObject multiplier;
	public GameObject sparkle;
	
	private float delay = 0.2f;
	
	private int tileNumber;
	private ArrayList scoreAnimations;
	private int i;
	public tk2dTextMesh floorScore;
	public bool playedFirst;
	private int lastMult;
	public tk2dTextMesh[] textMesh;
	
	private int targetRow;
	
    void Start() {
		Messenger.AddListener("UPDATE_SCORE", OnUpdateMultiplier);		
		Messenger.AddListener(ANIMATE_MULTIPLIER_END, FadeOutMultiplier);
		Messenger.AddListener(ANIMATE_TILE_SCORE, AnimateTileScore);
    }
	
	void OnDestroy() {
		Messenger.RemoveListener("UPDATE_SCORE", OnUpdateMultiplier);		
		Messenger.RemoveListener(ANIMATE_MULTIPLIER_END, FadeOutMultiplier);
		Messenger.RemoveListener(ANIMATE_TILE_SCORE, AnimateTileScore);
	}
	
	void OnUpdateMultiplier() {
		targetRow = LevelTileSystemManager.Instance.BottomRow;
		// The label caps at 10, but the sound pitch below uses the uncapped value: 0.9 + 0.05 per
		// step, so multiplier 3 gives 1.05.
		int mult = System.Math.Min (10, GameModel.Instance.scoreMultiplier);
		
		multiplier.GetComponent<tk2dTextMesh>().text = (string.Empty + mult) + '×';
		multiplier.GetComponent<tk2dTextMesh>().Commit();
		
		SoundEffectManager.Instance.playSoundByNameWithPitch("talisman_replenishment", .9f + GameModel.Instance.scoreMultiplier * .05f);
		
		if(GameModel.Instance.scoreMultiplier >= 2)	{
			SoundEffectManager.Instance.playSoundByNameWithPitch("20_generic_multiplier_pop_2", .9f + (GameModel.Instance.scoreMultiplier - 1) * .05f);
			
			string anim = "MultiplierEffectAnimation";
			// Exactly 2 plays the first-appearance animation; anything higher plays the follow-up
			// one.
			if(GameModel.Instance.scoreMultiplier > 2) {
				anim = "MultiplierEffectAnimationNext";
			}
			playedFirst = true;
			multiplierEffect.animation.Play(anim);
			sparkle.animation.Play ();
		}
		
		scoreAnimations = ScoreManager.GetScoreAnimations();
		tileNumber = 4;
		
		// Starting at Count-2 skips the list's last entry, and the loop stops before index 0. With
		// Count 5, entries 3, 2 and 1 go to meshes 2, 1 and 0, then the floor score follows.
		i = scoreAnimations.Count - 2;		
        Invoke("AnimateTileScore",delay);
	}

	void AnimateTileScore() {
		// With fewer than two entries, i starts at zero or below, so the floor score is shown at
		// once.
		if(i <= 0) {
			AnimateFloorScore ();
		  return;
		}
		
		int score = (int)scoreAnimations[i];
		// The "##,###" format turns a score of 0 into an empty string.
		textMesh[i - 1].text = score.ToString ("##,###");
		textMesh[i - 1].Commit();
		textMesh[i - 1].gameObject.animation.Play ();
		i--;
		tileNumber--;
	}
	
	private void HideMultiplierEffect() 
	{
		gameObject.SetActive(false);
			Vector3 temp = gameObject.transform.localPosition;
			temp.y = 0f;
			gameObject.transform.localPosition = temp;
		Messenger.Broadcast("TILE_CLEAR_ANIMATION_START",MessengerMode.DONT_REQUIRE_LISTENER);
	}
				
	void AnimateFloorScore() 
	{
		int floor = ScoreManager.FloorScore;

		// A zero floor score shows nothing and sends no burst.
		if(floor != 0) {
			if(floorScore == null ) {
				floorScore = transform.FindChild("FloorScore").gameObject.GetComponent<tk2dTextMesh>();
			}
			
			SoundEffectManager.Instance.playSoundByNameWithPitch("05_floor_clear_sound", .9f + GameModel.Instance.scoreMultiplier * .05f);
			Messenger<int>.Broadcast (RowScoreMeter.ANIMATE_BUBBLE_BURST, targetRow,MessengerMode.DONT_REQUIRE_LISTENER);
			floorScore.text = floor.ToString ("###,##0");
			floorScore.Commit();
			floorScore.animation.Play();
		} 
	}
	
	public void FadeOutMultiplier() {
		if(multiplierEffect == null) { 
			return;
		}

		// The end animation is skipped when the label reads "1×", that is, when the multiplier is
		// 1.
		if(multiplier.GetComponent<tk2dTextMesh>().text != "1×") {
			multiplierEffect.animation.Play ("MultiplierEffectAnimationEnd");
		}
		playedFirst = false;
	}
}
