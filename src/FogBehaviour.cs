/*
 * Drifts a fog sprite horizontally across the scene forever using iTween. Start places it at a
 * random x between -2000 and 2000 and runs a first pass toward a random edge. Each finished tween
 * calls EndMovement by name, which starts LoopMovement: a jump to one edge, then a slower crossing
 * to the opposite edge with a new random scale.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------
//
// 		FogBehaviour
//
//--------------------------------------------

public class FogBehaviour : MonoBehaviour 
{
	private Vector3 _startPosition;
	private Vector3 _startSize;
	private tk2dSprite _sprite;
	
	private void Start () {
		
		_sprite = GetComponent<tk2dSprite>();
		 
		
		// Edge position at x = 2000, keeping the scene's y and z; LoopMovement mirrors x to get
		// the left edge.
		_startPosition = new Vector3(2000, transform.localPosition.y, transform.localPosition.z);
		_startSize = _sprite.scale;
		
		// Random.Range(-4000, 0) puts the first x anywhere from -2000 to 2000.
		var newPos = _startPosition + new Vector3(Random.Range(-4000f,0f), 0, 0);
		transform.localPosition = newPos;
		StartMovement();
	}
	
	private void StartMovement()
	{
		// Here the y jitter adds to the current y, while LoopMovement always jitters around the
		// start y.
		var newPos = transform.localPosition + new Vector3(0, Random.Range(-10f,10f), 0);
		
		transform.localPosition = newPos;
		// Width ranges from 0.9 to 1.25 and height from 0.5 to 1.25 of the original scale.
		_sprite.scale = new Vector3(Random.Range(_startSize.x * 0.9f,_startSize.x * 1.25f),Random.Range(_startSize.y * 0.5f,_startSize.y * 1.25f),1);
		//either left or right
		
		if(Random.Range(0,2) == 1)
		{
			// Integer Random.Range(0, 2) returns 0 or 1, so each edge is equally likely.
			newPos = new Vector3(2000, newPos.y, newPos.z);
		}
		else
		{
			newPos = new Vector3(-2000, newPos.y, newPos.z);
		}
		
		var hash = new Hashtable();
		hash.Add("position", newPos);
		hash.Add("islocal", true);
		hash.Add("time", Random.Range(15f,35f));
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("oncomplete", "EndMovement");
		
		iTween.MoveTo(gameObject, hash);
	}
	
	private void LoopMovement()
	{
		// Example: a roll of 1 starts the sprite at x = -2000, and the tween then runs to x =
		// 2000.
		var newPos = _startPosition + new Vector3(0, Random.Range(-10f,10f), 0);
		if(Random.Range(0,2) == 1)
		{
			newPos = new Vector3(-newPos.x, newPos.y, newPos.z);
		}
		
		
		transform.localPosition = newPos;
		_sprite.scale = new Vector3(Random.Range(_startSize.x * 0.9f,_startSize.x * 1.25f),Random.Range(_startSize.y * 0.5f,_startSize.y * 1.25f),1);
		newPos = new Vector3(-newPos.x, newPos.y, newPos.z);
		
		var hash = new Hashtable();
		hash.Add("position", newPos);
		hash.Add("islocal", true);
		hash.Add("time", Random.Range(25f,50f));
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("oncomplete", "EndMovement");
		
		iTween.MoveTo(gameObject, hash);
	}
	
	private void EndMovement()
	{
		LoopMovement();
	}
}
