/*
 * Every 3 to 9 whole seconds a random bat from the list plays BatOpen, and a separate coroutine
 * plays BatClose on that same bat 2.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatBehaviour : MonoBehaviour
{
	public List<tk2dAnimatedSprite> bats = new List<tk2dAnimatedSprite>();
	private bool _batLoop = false;
	
	// Use this for initialization
	void Start ()
	{
		_batLoop = true;
		StartCoroutine(BatLoop());
		
	}
	
	IEnumerator BatLoop()
	{
		while(_batLoop)
		{
			yield return new WaitForSeconds(Random.Range(3, 10));
			// The index is drawn from 0 to bats.Count - 1, since the integer Random.Range excludes
			// its upper bound.
			int pickedBat = Random.Range(0, bats.Count);
			bats[pickedBat].Play("BatOpen");
			StartCoroutine(BatClose(pickedBat));
		}
	}
	
	IEnumerator BatClose(int pickedBat)
	{
		yield return new WaitForSeconds(2.5f);
			bats[pickedBat].Play("BatClose");
		}
	}
