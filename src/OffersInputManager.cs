/*
 * Lazily created singleton whose offer enabled and disabled methods have empty bodies.
 */
using UnityEngine;

public class OffersInputManager {

	static OffersInputManager instance;
	public static OffersInputManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new OffersInputManager();
			}
			return instance;
		}
	}

	public void OffersEnabled(){
	}

	public void OffersDisabled(){
	}
}
