/*
 * Sets the icon sprite by name. When isGray, it greys every tk2dSprite on this object and its
 * children, and when isNew it hides the text renderer.
 */
using UnityEngine;

public class NewIconBehaviour : MonoBehaviour {

	public tk2dSprite sprite;
	public tk2dTextMesh textfield;

	public void SetIcon(string newIcon, bool isGray, bool isNew){
		sprite.SetSprite(newIcon);
		if(isGray){

			foreach(var temp in gameObject.GetComponentsInChildren<tk2dSprite>()){
				temp.color = Color.gray;
			}
		}

		if(isNew){
			textfield.renderer.enabled = false;
		}
	}
}
