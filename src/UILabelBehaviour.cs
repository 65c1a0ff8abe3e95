/*
 * At Start, fills this tk2d text mesh with the localized string for localizationKey, in upper
 * case.
 */
using UnityEngine;

public class UILabelBehaviour : MonoBehaviour
{
	[HideInInspector]
	public string localizationKey;
	[HideInInspector]
	public int catagoryIndex = 0;
	[HideInInspector]
	public int textIndex = 0;

	void Start()
	{
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		textMesh.text = Strings.Instance.GetString(localizationKey).ToUpper();
		textMesh.Commit();
	}
}
