/*
 * Randomly shows one of four background silhouettes. Random.Range(0, 4) with ints yields 0 to 3.
 * Cases 0 to 2 show the first character with a named sprite and deactivate the second. Case 3
 * hides the first character's renderer and activates the second object.
 */
using UnityEngine;

public class MainMenuBackgroundCharacterBehaviour : MonoBehaviour {

	public GameObject backgroundCharacter;
	public GameObject backgroundCharacter2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetRandomCharacter(){
		int i = Random.Range(0, 4);

		switch (i) {

		case 0:
			backgroundCharacter.renderer.enabled = true;
			backgroundCharacter2.SetActive(false);

			backgroundCharacter.GetComponent<tk2dSprite>().SetSprite("silhouetteWitch01");
			break;
		case 1:
			backgroundCharacter.renderer.enabled = true;
			backgroundCharacter2.SetActive(false);

			backgroundCharacter.GetComponent<tk2dSprite>().SetSprite("silhouetteBanshee01");
			break;
		case 2:
			backgroundCharacter.renderer.enabled = true;
			backgroundCharacter2.SetActive(false);

			backgroundCharacter.GetComponent<tk2dSprite>().SetSprite("silhouetteGhost01");
			break;
		case 3:
			backgroundCharacter.renderer.enabled = false;
			backgroundCharacter2.SetActive(true);
			break;
		}
	}
}
