/*
 * Waits timeToWait seconds from Awake, then loads the Game scene.
 */
using UnityEngine;

public class _MainSceneBehaviour : MonoBehaviour
{
	private SceneManager sceneManger;
	public float timeToWait;
	private bool transitioning;
	private float startTime;
	
	
	
	void Awake()
	{
		startTime = Time.time;
	}
	
	void Update()
	{
		if (!transitioning && Time.time - startTime >= timeToWait)
		{
			ChangeScene();
		}
	}
	
	private void ChangeScene()
	{
		// Set first so that later Update calls don't load the scene again.
		transitioning = true;
		Application.LoadLevel("Game");
	}	
}
