/*
 * Shows a boo bucks amount with group separators, so 17500 shows as 17,500. Hide resets the text
 * to 0 before deactivating.
 */
using UnityEngine;

public class TerrometerMoneyLabelBehaviour : MonoBehaviour 
{

	public tk2dTextMesh valueField;

	public void SetText(int amount)
	{
		valueField.text = amount.ToString("###,###,##0");
		valueField.Commit ();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		SetText (0);
		gameObject.SetActive(false);
	}
}
