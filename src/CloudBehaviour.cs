/*
 * Starts the named animation clip at startTime seconds instead of at its beginning, so each cloud
 * can sit at a different point of the same tween.
 */
using UnityEngine;

public class CloudBehaviour : MonoBehaviour 
{
	public float startTime = 0;

	public string animationName = "CloudTween";

	void Start()
	{
		animation[animationName].time = startTime;
	}
}
