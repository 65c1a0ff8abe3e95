using UnityEngine;

public class TokenBurstAnimationBehaviour : MonoBehaviour {


	private GameObject burst;

	void Awake()
	{
		// Requires a child named "Burst"; otherwise FindChild returns null and .gameObject throws.
		burst = transform.FindChild("Burst").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void RemoveBurst() {
		Destroy(burst);
	}
}
