using UnityEngine;

public class MoonBehaviour : MonoBehaviour 
{
	public tk2dSprite[] moonPhases;

	// Use this for initialization
	void Awake () 
	{
		SetPhase();
	}

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	private void SetPhase()
	{
		// Gives 1 to 4, since the upper bound is excluded; phases from that index on are hidden.
		int visiblePhases = Random.Range(1, 5);
		
		for(int i = visiblePhases; i < moonPhases.Length; i++)
		{
			moonPhases[i].renderer.enabled = false;
		}
	}
}
