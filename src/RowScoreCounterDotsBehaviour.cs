/*
 * Empty component: Awake and Update do nothing.
 */
using UnityEngine;

public class RowScoreCounterDotsBehaviour : MonoBehaviour 
{
	void Awake()
	{
	}
	
	void Update()
	{
		
	}
}
