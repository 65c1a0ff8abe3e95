/*
 * Drives one row's score bubble. It shows the current score against the floor's needed score, and
 * grows a bubble animation through sizes 1 to 4 as the score rises. It pops the bubble when
 * ANIMATE_BUBBLE_BURST names this row's index. After a pop it waits 0.9 s, then asks the talisman
 * to flash. SetLevelIndex must be called first; until then the index is -1, and no burst for a
 * real row matches it.
 */
using UnityEngine;

public class RowScoreMeter : MonoBehaviour
{
	public static string ANIMATE_BUBBLE_BURST = "ANIMATE_BUBBLE_BURST";
	
	private GameObject[] scoreMarks;
	private GameObject talisman;
	private GameObject bg;
	public GameObject currentScore;
	public GameObject slash;
	private GameObject neededScore;
	private bool bubbleShown;
	
	private int _currentScoreValue;
	/// <summary>
	/// Not read by any member in this class.
	/// </summary>
	private int _maxScore = 4;
	private int _targetLocalX = -235;
	private int _rowIndex = -1;
	
	/// <summary>
	/// The last bubble size whose grow animation was started. It starts at -1, so the first
	/// positive size always animates.
	/// </summary>
	private int lastSize = -1;
	
	void Awake() {
		bg = transform.FindChild ("BG").gameObject;
		currentScore = transform.FindChild ("CurrentScore").gameObject;
		neededScore = transform.FindChild ("NeededScore").gameObject;
		slash = neededScore.transform.FindChild ("Label").gameObject;
		// A null result here switches the burst animation to its "2" variant.
		talisman = GameObject.Find ("SpookMeter");

		transform.localPosition = new Vector3(_targetLocalX, transform.localPosition.y, transform.localPosition.z);
		
		SetScore(0);
		
		Messenger<int>.AddListener(ANIMATE_BUBBLE_BURST,BurstBubble);
	}

	void OnDestroy() {
		Messenger<int>.RemoveListener(ANIMATE_BUBBLE_BURST,BurstBubble);
	}

	void Update() {
		// Whenever x differs from -235, x is put back and y is raised by 40 in the same frame.
		if(transform.localPosition.x != _targetLocalX) {
			transform.localPosition = new Vector3(_targetLocalX, transform.localPosition.y + 40f, transform.localPosition.z);
		}
	}

	public void SetLevelIndex(int i) {
		_rowIndex = i;
	}
	
	/// <summary>
	/// Reads the size from the displayed text, not the clamped field. Text "7" with baseFloorValue
	/// 5 gives 4; with baseFloorValue 3 it gives 3.
	/// </summary>
	int GetBubbleSize() {
		int temp = int.Parse(currentScore.GetComponent<tk2dTextMesh>().text);
		if(PlayerProfileModel.Instance.currentLevel != null) { 
			temp = System.Math.Min(temp, PlayerProfileModel.Instance.currentLevel.baseFloorValue);
		}
		temp = System.Math.Min (temp, 4);
		
		return temp;
	}
	
	void StartBubbleLoop() {
		int size = GetBubbleSize();
		if(size > 0) {
			bg.animation.Play("RowScoreCounter" + size + "Loop");
		}
	}
	
	public void SetScore(int score) {
		// The label shows the raw score even when it is above the floor value; only
		// _currentScoreValue is clamped.
		currentScore.GetComponent<tk2dTextMesh>().text = score.ToString();
		currentScore.GetComponent<tk2dTextMesh>().Commit();
		
		int floorNeededScore = 0;
		if(PlayerProfileModel.Instance.currentLevel != null) {
			floorNeededScore = PlayerProfileModel.Instance.currentLevel.baseFloorValue;
		}
		neededScore.GetComponent<tk2dTextMesh>().text = floorNeededScore.ToString();
		neededScore.GetComponent<tk2dTextMesh>().Commit();
		
		// Clamps the stored value to the range 0 to baseFloorValue; with no level the top is left
		// open.
		if(score < 1) {
			score = 0;
		} else if(PlayerProfileModel.Instance.currentLevel != null && score > PlayerProfileModel.Instance.currentLevel.baseFloorValue) {
			score = PlayerProfileModel.Instance.currentLevel.baseFloorValue;
		}
		
		_currentScoreValue = score;

		int size = GetBubbleSize();
		// The first time a bubble exists, the background is moved back to y 0 so it becomes
		// visible.
		if(!bubbleShown && size > 0) {
			Vector3 temp = bg.transform.localPosition;
			temp.y = 0f;
			bg.transform.localPosition = temp;
			bubbleShown = true;
		}
		// A change of size, up or down, plays the grow clip of the size below, then loops after 1
		// s. Size 2 plays "RowScoreCounter1Increase", then "RowScoreCounter2Loop".
		if(size != lastSize && size > 0 && !bg.animation.IsPlaying("RowScoreCounter" + size + "Loop")) {
			lastSize = size;
			bg.animation.Play("RowScoreCounter" + (size - 1) + "Increase");
			Invoke ("StartBubbleLoop",1.0f);
		}
	}
	
	public void BurstBubble(int floorToPop) {
		// Every meter hears each burst, so only the one whose row index matches reacts.
		if(floorToPop == _rowIndex) {
			string anim = "RowScoreCounterBurst";
			if(talisman == null) {
				anim += "2";
			}
			SoundEffectManager.Instance.playSoundByName("19_bubble_pop_4");
			bg.animation.Play (anim);	
			currentScore.SetActive(false);
			neededScore.SetActive(false);
			Invoke("AnimateTalismanFlash", .9f);
		}
	}
	
	public int currentScoreValue {
		get { return _currentScoreValue; }
		set { _currentScoreValue = value; }
	}
	
	public int currentFieldValue {
		// Parses the label, so it can be above currentScoreValue when SetScore clamped the stored
		// value.
		get { return int.Parse(currentScore.GetComponent<tk2dTextMesh>().text); }
	}
	
	public void AnimateScoreFlash1() {
		currentScore.animation.Play("RowScorePulse");
		slash.animation.Play("RowScorePulseHalfSize");
		neededScore.animation.Play("RowScorePulseHalfSize");
	}
	
	public void AnimateScoreFlash2() {
		currentScore.animation.Play("RowScorePulse2");
		slash.animation.Play("RowScorePulse2HalfSize");
		neededScore.animation.Play("RowScorePulse2HalfSize");
	}
	
	public void StopScoreFlash() {
		currentScore.animation.Stop ();
		// The colour is reset after each stop so the text does not keep the tint where the pulse
		// left off.
		currentScore.GetComponent<AnimatableText>().textColor = Color.white;
		slash.animation.Stop();
		slash.GetComponent<AnimatableText>().textColor = Color.white;
		neededScore.animation.Stop ();
		neededScore.GetComponent<AnimatableText>().textColor = Color.white;
	}
	
	public void AnimateTalismanFlash() {
		Messenger.Broadcast(TerrometerBehaviour.ANIMATE_TALISMAN_FLASH, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
