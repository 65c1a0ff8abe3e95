using UnityEngine;

public class StarAnimationHelper : MonoBehaviour {
	
	private string[] starNames = 
	{
		"RedStarSprite" ,"YellowStarSprite", "GreenStarSprite"
	};
	
	private string[] burstNames = 
	{
		"RedStarBurst", "YellowStarBurst", "GreenStarBurst"

	};
	/// <summary>
	/// Parallel to starNames: index i picks the ranked sprite suffix, so star 1 becomes
	/// "hhLvlStar_0003".
	/// </summary>
	private int[] starNumbers =
	{
		2, 3, 4
	};
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ChangeSprite(int i)
	{
		var go1 = GameObject.Find(starNames[i]); 
		
		go1.GetComponent<tk2dSprite>().SetSprite( "hhLvlStar_000"+ starNumbers[i]);
		
	}
	void StartAnimation(int i)
	{
		var go = GameObject.Find(starNames[i]);
		
		go.animation.Play();
	}
	
	void HideStarBurst(int i)
	{
	
		
		var go = GameObject.Find(burstNames[i]);
		go.active = false;
		// Each burst has a twin object named with a "2" suffix; both are hidden, and both are
		// started together.
		go = GameObject.Find(burstNames[i] + "2");
		go.active = false;
		
		//Here we check to see if the current star is less than the maximum star - 1, 
		//and if the stars model lines up with the stars in the level(starAchieved)
		if(i + 1 < burstNames.Length && (i + 1) < GameModel.Instance.currentLevelRank)
		{
						
			go = GameObject.Find(burstNames[i + 1]);
			go.animation.Play();
				go = GameObject.Find(burstNames[i + 1] + "2");
			go.animation.Play();
		}
	}
}
