/*
 * When the language is French, rescales this text mesh to frenchSize and moves the listed objects
 * to matching French positions. Other languages keep the scene layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILabelSizeBehaviour : MonoBehaviour
{
	public Vector3 frenchSize = new Vector3(1f, 1f, 1f);
	public List<GameObject> ObjectsToRearrange;
	public List<Vector3> FrenchPositions;

	void Start()
	{
		// An exact, case-sensitive comparison against the language name.
		if (Strings.Instance.language == "French")
		{
			tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
			textMesh.scale = frenchSize;
			textMesh.Commit();

			//set new positions as needed
			if (ObjectsToRearrange.Count != FrenchPositions.Count)
				Debug.LogWarning("---------- POSITIONS AND OBJECTS MISMATCH --  ATTACHED TO: " + gameObject.name);
			else
			{
				//rearrange objects
				for (int i = 0; i < ObjectsToRearrange.Count; i++)
				{
					// Objects and positions pair by index; when the counts differ, nothing moves,
					// but the new scale still applies.
					ObjectsToRearrange[i].transform.localPosition = FrenchPositions[i];
				}
			}

		}
			

	}
}
