/*
 * Shows or hides the renderers of this object's direct children. The children are captured once in
 * Awake, so children added later are not affected. Children without a renderer are skipped.
 */
using UnityEngine;

public class HideableChildrenBehaviour : MonoBehaviour {

	private GameObject[] childrenToHide;
	// Use this for initialization
	void Awake () {
		// Only direct children are stored; grandchildren keep their own renderer state.
		childrenToHide = new GameObject[transform.childCount];

		for (int i = 0; i < transform.childCount; i++)
		{
			childrenToHide[i] = transform.GetChild(i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void Show()
	{
		for (int i = 0; i < childrenToHide.Length; i++)
		{
			if (childrenToHide[i].renderer != null)
				childrenToHide[i].renderer.enabled = true;
		}
	}

	public void Hide()
	{
		for (int i = 0; i < childrenToHide.Length; i++)
		{
			if (childrenToHide[i].renderer != null)
				childrenToHide[i].renderer.enabled = false;
		}
	}
}
